/*
 * Keeps the object on a MegaShape path by moving it to the nearest point on the path. It does this
 * once at Start through the rigidbody and then every LateUpdate, keeping the object's own height.
 * When rot is set, it also turns the object along the path's direction, plus a fixed Euler offset
 * from rotate.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MegaCharacterFollow : MonoBehaviour {
    public MegaShape path;
    public bool rot;
    public Vector3 rotate = Vector3.zero;

    private void Start() {
        if (!path) {
            return;
        }

        float pos = 0.0f;
        Vector3 tan = Vector3.zero;
        int seg = 0;

        var wpos = transform.position;
        var wnp = path.FindNearestPointWorld(wpos, 5, ref seg, ref tan, ref pos);

        rigidbody.MovePosition(wnp);
    }

    private void LateUpdate() {
        if (path) {
            var pos = transform.position;
            float t = 0.0f;
            Vector3 tan = Vector3.zero;
            int seg = 0;
            Vector3 np = path.FindNearestPointWorld(pos, 5, ref seg, ref tan, ref t);

            if (rot) {
                // Sampling the curve slightly ahead of t gives a forward direction in the path's
                // space; if the two points coincide LookRotation gets a zero vector.
                var l = path.splines[0].InterpCurve3D(t + 0.001f, true, ref seg);
                Quaternion r = Quaternion.Euler(rotate);
                Quaternion h = Quaternion.LookRotation(l - path.transform.InverseTransformPoint(np));
                // The heading is built in the path's local space, so it is multiplied by the
                // path's rotation to get a world rotation, and the rotate offset is applied last.
                transform.rotation = path.transform.rotation * h * r;
            }

            // The object's own y is kept, so the path sets only its horizontal position.
            np.y = pos.y;
            transform.position = np;
        }
    }
}

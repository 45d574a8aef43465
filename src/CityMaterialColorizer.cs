/*
 * On start, copies the configured fog color, ambient light and skybox into the global render
 * settings. It then overwrites three target materials with the properties of their source
 * materials. Update and Main are empty.
 */
using System;
using UnityEngine;

[Serializable]
public partial class CityMaterialColorizer : MonoBehaviour
{
    public CityMaterialColorizer()
    {
    }

    public virtual void Start()
    {
        RenderSettings.fogColor = fogColor;
        RenderSettings.ambientLight = ambiantLight;
        RenderSettings.skybox = skybox;
        trottoirMaterial.CopyPropertiesFromMaterial(trottoirMaterialSource);
        routeMaterial.CopyPropertiesFromMaterial(routeMaterialSource);
        batimentMaterial.CopyPropertiesFromMaterial(batimentMaterialSource);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

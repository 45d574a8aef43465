/*
 * Declares the two colours, the skybox and the three material pairs that the Level builder sets on
 * CityMaterialColorizer for each campaign.
 */
using UnityEngine;

public partial class CityMaterialColorizer
{
    public Color fogColor;
    public Color ambiantLight;
    public Material skybox;
    public Material trottoirMaterial;
    public Material trottoirMaterialSource;
    public Material routeMaterial;
    public Material routeMaterialSource;
    public Material batimentMaterial;
    public Material batimentMaterialSource;
}

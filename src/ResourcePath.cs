using System;

/// <summary>
/// Where DynamicAssetManager finds an asset: by assetName in Resources, or inside the bundle at
/// bundleUri.
/// </summary>
[Serializable]
public class ResourcePath
{
    public ResourceLocation location;
    public string bundleUri;
    public string assetName;
}

/// <summary>
/// Where ResourcePath looks for an asset: in Resources or inside an asset bundle.
/// </summary>
public enum ResourceLocation
{
    Resources,
    AssetBundle
}

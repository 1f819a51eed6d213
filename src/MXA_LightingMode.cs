/// <summary>
/// Ambient source of a stage: the skybox, the sky/equator/ground gradient or one colour.
/// </summary>
public enum MXA_LightingMode
{
    Skybox,
    Gradient,
    Color
}

public static class UtilityScript
{
    /// <summary>
    /// Maps value from the range from1..to1 onto from2..to2 (5 of 0..20 onto 0..1 gives 0.25).
    /// </summary>
    public static float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}

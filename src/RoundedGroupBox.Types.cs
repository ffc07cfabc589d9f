public sealed partial class RoundedGroupBox
{
    /// <summary>
    /// How the box is filled: one colour, or a linear gradient between the two gradient colours.
    /// </summary>
    public enum GradientType2
    {
        Linear,
        Solid
    }
}

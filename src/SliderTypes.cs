using System.Windows.Forms.Design;

/// <summary>
/// The direction a Slider lies in.
/// </summary>
public enum Orientation
{
    Horizontal,
    Vertical
}

/// <summary>
/// The direction in which a Slider's value grows. Standard is the usual one, Right.
/// </summary>
public enum ProgressMode
{
    Right,
    Left,
    Up,
    Down,
    Standard = Right
}

/// <summary>
/// The shape of a Slider's track and thumb. Rounded is the plain rectangle.
/// </summary>
public enum ProgressMarker
{
    Rectangle,
    Ellipse,
    Rounded = Rectangle
}

/// <summary>
/// The designer that Slider names for the forms designer.
/// </summary>
public sealed class SliderDesigner : ControlDesigner
{
}

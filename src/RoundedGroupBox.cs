/*
 * Draws a group box whose border is one rounded outline with a raised tab around the caption,
 * filled either with a solid colour or a linear gradient. Each setter stores its value and calls
 * Invalidate, so a change shows on the next paint. OnPaint rebuilds the outline on every paint
 * from the current size, margins, corner radius and measured caption: eight corner points, each
 * turned by GetRectangle into the square an arc is drawn in, joined by GraphicsPath into one
 * closed figure. The path is kept in a field, disposed before it is replaced and again when the
 * control is disposed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public sealed partial class RoundedGroupBox : GroupBox
{
    private System.ComponentModel.IContainer components;
    private SizeF labelSize;
    private GraphicsPath borderPath;

    private PointF notchTopLeft;
    private PointF notchTopRight;
    private PointF notchRightBend;
    private PointF boxTopRight;
    private PointF boxBottomRight;
    private PointF boxBottomLeft;
    private PointF boxTopLeft;
    private PointF notchLeftBend;

    /// <summary>
    /// Side of the square each corner arc is drawn in, so the visible curve radius is half this
    /// value.
    /// </summary>
    private float cornerRadius = 10f;
    /// <summary>
    /// Wanted x position of the caption tab; OnPaint uses twice cornerRadius instead when that is
    /// larger, and no setter changes it.
    /// </summary>
    private float textStart = 25f;
    private Color gradientStartColor = Color.Gray;
    private Color gradientEndColor = Color.White;
    private float gradientAngle = 90.0f;

    private Color fillColor = Color.White;
    private Color borderColor = Color.Black;
    private Int32 borderWidth = 1;
    /// <summary>
    /// Solid selects the plain fill in OnPaint; any other value selects the gradient.
    /// </summary>
    private GradientType2 gradientType ;

    private DashStyle borderDashStyle;
    /// <summary>
    /// Applied only when the border dash style is Custom.
    /// </summary>
    private float[] dashPattern = { 5.0f,5.0f };

    public RoundedGroupBox()
    {
        //
        // This call is required by the Windows.Forms Designer.
        //
        InitializeComponent();

        // ResizeRedraw repaints after every resize, which the size-dependent outline needs;
        // UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint.
        SetStyle(ControlStyles.ResizeRedraw,true);
        SetStyle(ControlStyles.DoubleBuffer,true);
        SetStyle(ControlStyles.AllPaintingInWmPaint,true);
        SetStyle(ControlStyles.UserPaint,true);
        SetStyle(ControlStyles.SupportsTransparentBackColor,true);
        SetStyle(ControlStyles.ContainerControl ,true);
        // Works because SupportsTransparentBackColor is set just above; the parent then shows
        // outside the outline.
        BackColor = Color.Transparent;
        Width = 175;
        Height = 75;
    }

    public float[] DashPattern()
    {
        return dashPattern;
    }

    public void DashPattern(float[] value)
    {
        // The array reference is stored as given, so later changes to the caller's array appear on
        // the next paint.
        dashPattern = value;
        Invalidate();
    }

    public DashStyle BorderDashStyle()
    {
        return borderDashStyle;
    }

    public void BorderDashStyle(DashStyle value)
    {
        borderDashStyle = value;
        Invalidate();
    }

    public Int32 BorderWidth()
    {
        return borderWidth;
    }

    public void BorderWidth(Int32 value)
    {
        borderWidth = value;
        Invalidate();
    }

    public Color BorderColor()
    {
        return borderColor;
    }

    public void BorderColor(Color value)
    {
        borderColor = value;
        Invalidate();
    }

    public Color FillColor()
    {
        return fillColor;
    }

    public void FillColor(Color value)
    {
        fillColor = value;
        Invalidate();
    }

    public GradientType2 GradientType()
    {
        return gradientType;
    }

    public void GradientType(GradientType2 value)
    {
        gradientType=value;
        Invalidate();
    }

    public float GradientAngle()
    {
        return gradientAngle;
    }

    public void GradientAngle(float value)
    {
        gradientAngle=value;
        Invalidate();
    }

    public Color GradientEndColor()
    {
        return gradientEndColor;
    }

    public void GradientEndColor(Color value)
    {
        gradientEndColor=value;
        Invalidate();
    }

    public Color GradientStartColor()
    {
        return gradientStartColor;
    }

    public void GradientStartColor(Color value)
    {
        gradientStartColor=value;
        Invalidate();
    }

    public float CornerRadius()
    {
        return cornerRadius;
    }

    public void CornerRadius(float value)
    {
        cornerRadius=value;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias ;
        DoubleBuffered=true;
        // Measured on every paint, so the tab width follows changes to Text and Font.
        labelSize = e.Graphics.MeasureString(Text,Font);

        // A new path is built on each paint, so the one from the previous paint is released first.
        if (borderPath != null)
        {
            borderPath.Dispose();
        }
        borderPath = new GraphicsPath ();

        // With textStart 25 and radius 10, 25 > 20 and the tab starts at x 25; with radius 15, 25
        // < 30 and it starts at 30.
        notchTopLeft = new PointF ( (textStart > cornerRadius * 2 ?textStart:cornerRadius * 2),Margin.Top);
        // Each point is the top-left of a cornerRadius-square box for one arc. Example with a
        // 60×13 label, radius 10 and Margin.Top 3: this x is 25+10+60=95, notchRightBend.y is
        // 3+10+13=26 and boxTopRight.y is 36.
        notchTopRight = new PointF ( notchTopLeft.X + cornerRadius + ( labelSize.Width), Margin.Top);
        notchRightBend = new PointF ( notchTopLeft.X + cornerRadius * 2 + ( labelSize.Width), Margin.Top + cornerRadius + ( labelSize.Height));
        // The body's top arcs sit one radius below the tab's lower bends; right and bottom points
        // are pulled in by one radius plus the margin so their arcs stay inside the control.
        boxTopRight = new PointF ( Width - cornerRadius - Margin.Right , Margin.Top + cornerRadius * 2 + ( labelSize.Height));
        boxBottomRight = new PointF ( Width - cornerRadius - Margin.Right , Height - cornerRadius - Margin.Bottom );
        boxBottomLeft = new PointF ( Margin.Left, Height - cornerRadius - Margin.Bottom);
        boxTopLeft = new PointF ( Margin.Left, Margin.Top + cornerRadius * 2 + ( labelSize.Height));
        // Mirrors notchRightBend on the left: one radius left of the tab start, at the same
        // height.
        notchLeftBend = new PointF ( (textStart > cornerRadius * 2 ?textStart - cornerRadius:cornerRadius), Margin.Top + cornerRadius + ( labelSize.Height));

        // Arcs go clockwise from the tab's top-left corner; the two with a -90 sweep turn the
        // other way, giving the concave bends where tab meets body, and GraphicsPath joins each
        // arc to the next with a straight line.
        borderPath.AddArc (GetRectangle (notchTopLeft), 180, 90);
        borderPath.AddArc (GetRectangle (notchTopRight), 270, 90);
        borderPath.AddArc (GetRectangle (notchRightBend), 180, -90);
        borderPath.AddArc (GetRectangle (boxTopRight), 270, 90);
        borderPath.AddArc (GetRectangle (boxBottomRight), 0, 90);
        borderPath.AddArc (GetRectangle (boxBottomLeft), 90, 90);
        borderPath.AddArc (GetRectangle (boxTopLeft), 180, 90);
        borderPath.AddArc (GetRectangle (notchLeftBend), 90, -90);
        borderPath.CloseFigure ();

        Pen borderPen = new Pen(BorderColor());
        borderPen.DashStyle = BorderDashStyle() ;
        borderPen.Width = BorderWidth();

        if (this.BorderDashStyle() == DashStyle.Custom )
        {
            borderPen.DashPattern = this.DashPattern();
        }

        // The border is stroked before the fill, and the fill covers the same path, so it paints
        // over the part of the pen that lies inside the outline.
        e.Graphics.DrawPath(borderPen, borderPath);
        borderPen.Dispose();
        

        switch (GradientType() )
        {
            case GradientType2.Solid:
                using (SolidBrush fill = new SolidBrush (FillColor()))
                    e.Graphics.FillPath(fill,borderPath);
                break;
            default:
                // The gradient spans the whole control rather than the outline, so the colours at
                // the outline's edges depend on Width and Height; angle 90 runs from the start
                // colour at the top to the end colour at the bottom.
                LinearGradientBrush gradient = new LinearGradientBrush(new Rectangle (0,0,Width,Height),GradientStartColor() ,GradientEndColor() ,GradientAngle() );
                e.Graphics.FillPath(gradient,borderPath);
                gradient.Dispose();
                break;
        }

        using (SolidBrush textBrush = new SolidBrush( this.ForeColor))
            e.Graphics.DrawString(Text,Font,textBrush,new PointF (textStart > cornerRadius * 2 ? (textStart + cornerRadius) : cornerRadius * 2 + cornerRadius ,  Margin.Top  + cornerRadius / 2));
        // Keeps the control wide enough for the tab: a 60-wide caption with textStart 25 and
        // radius 10 gives 25 + 60 + 30 = 115; the minimum height stays 0.
        MinimumSize =new Size (Convert.ToInt32(textStart + labelSize.Width + (cornerRadius *3)),0);
    }

    private RectangleF GetRectangle(PointF point)
    {
        // A cornerRadius square whose top-left corner is the given point; AddArc draws its quarter
        // circle inside it.
        return new RectangleF (point,new SizeF (cornerRadius,cornerRadius));
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
            if (borderPath != null)
            {
                // The outline from the last paint belongs to this control and is released with it.
                borderPath.Dispose();
            }
        }
        base.Dispose( disposing );
    }	

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // RoundedGroupBox
        // 
        this.Name = StringResolver.Resolve(963762252);
        this.Size = new System.Drawing.Size(371, 214);
        this.ResumeLayout(false);

    }
    #endregion

}

#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.
#pragma warning disable CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
#pragma warning disable CS8767 // Nullability of reference types in type of parameter doesn't match implicitly implemented member (possibly because of nullability attributes).
#pragma warning disable CS8625 // Cannot convert null literal to non-nullable reference type.
#pragma warning disable CS8602 // Dereference of a possibly null reference.

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

/// <summary>
/// Represents a Windows slider control (like standard TrackBar)
/// </summary>
[Designer(typeof(SliderDesigner))]
[ToolboxBitmap(typeof(TrackBar))]
public sealed class Slider : Control
{
	// Class variables

	/// <summary>
	/// True if thumb pointer is currently dragging
	/// </summary>
	private Boolean dragging = false;
	/// <summary>
	/// Maximum value for this control
	/// </summary>
	private Int32 max = 100;
	/// <summary>
	/// Container for class
	/// </summary>
	/// <remarks>
	/// Not used at present
	/// </remarks>
	private System.ComponentModel.Container components;
	/// <summary>
	/// Event handler for scrolling
	/// </summary>
	private ScrollHandler scroll;
	/// <summary>
	/// Event handler for a change in value
	/// </summary>
	private ValueChangedHandler valueChanged;
	/// <summary>
	/// Size of thumb (width)
	/// </summary>
	private Int32 thumbSize = 25;
	/// <summary>
	/// Direction of slider
	/// </summary>
	private ProgressMode direction = ProgressMode.Right;
	/// <summary>
	/// Shape of thumb
	/// </summary>
	private ProgressMarker shape = ProgressMarker.Rectangle;
	/// <summary>
	/// Orientation of slider
	/// </summary>
	private Orientation orientation = global::Orientation.Horizontal;
	/// <summary>
	/// Rectangle representing thumb pointer
	/// </summary>
	private Rectangle thumbrect = Rectangle.Empty;
	/// <summary>
	/// Where inside the thumb the pointer grabbed it, measured from the thumb's left or top edge.
	/// </summary>
	private Int32 grabOffset = -1;
	/// <summary>
	/// Border color of the track
	/// </summary>
	private Color trackBorderColor = Color.Black;
	/// <summary>
	/// Fill-in color for the control
	/// </summary>
	private Color fillcolor = Color.White;
	/// <summary>
	/// Border color of the thumb pointer
	/// </summary>
	private Color thumbBorderColor = Color.Black;
	/// <summary>
	/// Colour of thumb pointer
	/// </summary>
	private Color thumbFillColor = Color.Red;
	/// <summary>
	/// Pen size for drawing
	/// </summary>
	private Int32 pensize = 1;
	/// <summary>
	/// Current position of slider
	/// </summary>
	private Int32 position = 25;
	/// <summary>
	/// Minimum value for control
	/// </summary>
	private Int32 min = 0;

	/// <summary>
	/// Creates the slider with its default size, styles and cursor
	/// </summary>
	public Slider()
	{
		Size = new Size(150, 25);
		// UserPaint with AllPaintingInWmPaint and DoubleBuffer paints off-screen in one pass to
		// avoid flicker; ResizeRedraw repaints on every resize.
		SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		Cursor = Cursors.Hand;
	}

	/// <summary>
	/// Returns the size of the thumbpointer on the track
	/// </summary>
	/// <returns>Integer representing slider thumb size</returns>
	public Int32 ThumbSize()
	{
		return this.thumbSize;
	}

	/// <summary>
	/// Gets or sets the size of the thumbpointer on the track
	/// </summary>
	/// <value>
	/// Width of the thumb or the height depending on
	/// the orientation of the track.
	/// </value>
	public void ThumbSize(Int32 size)
	{
		if(size <= 0)
		{
			throw new System.ArgumentException(StringResolver.Resolve(963760712));
		}
		
		// An elliptical thumb ignores the requested size and takes the track's cross size; the
		// positivity check above still applies to the argument first.
		if(this.shape == ProgressMarker.Ellipse)
		{
			switch(this.orientation)
			{
				case global::Orientation.Horizontal:
					size = this.Height;       // Use height for a horizontal track
					break;
					
				case global::Orientation.Vertical:    // Use width for a vertical track
					size = this.Width;
					break;
			}
		}
		
		// Restrict the max size of the thumb to half the track
		
		switch(this.orientation)
		{
			case global::Orientation.Horizontal:
				// With a client width of 150 the thumb is capped at 75; integer division makes 151
				// give 75 as well.
				if(size > ClientRectangle.Width / 2)
				{
					size = ClientRectangle.Width / 2;
				}
				break;
				
			case global::Orientation.Vertical:
				if(size > ClientRectangle.Height / 2)
				{
					size = ClientRectangle.Height / 2;
				}
				break;
		}
		
		this.thumbSize = size;
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Gets or sets the minimum value that the control can be assigned
	/// </summary>
	/// <value>Integer representing minimum value</value>
	public void Minimum(Int32 m)
	{
		// Min must stay strictly below max, and a position below the new minimum is pulled up to
		// it; no event is raised here directly.
		if(m >= this.max)
		{
			throw new System.ArgumentException(StringResolver.Resolve(963760806) + m + StringResolver.Resolve(963760830));
		}
		
		this.min = m;
		
		if(this.position < this.min)
		{
			this.position = m;
		}
		
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Gets or sets the minimum value that the control can be assigned
	/// </summary>
	/// <value>Integer representing minimum value</value>
	public Int32 Minimum()
	{
		return this.min;
	}

	/// <summary>
	/// Gets or sets the maximum value that the control can be assigned
	/// </summary>
	/// <value>Integer representing maximum value</value>
	public void Maximum(Int32 m)
	{
		if(m <= this.min)
		{
            throw new System.ArgumentException(string.Concat(StringResolver.Resolve(963760806), m, StringResolver.Resolve(963760843)));
        }
		
		// The position is clamped before max is stored so it never exceeds the new maximum.
		if(this.position > m)
		{
			this.position = m;
		}
		
		this.max = m;
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Gets or sets the maximum value that the control can be assigned
	/// </summary>
	/// <value>Integer representing maximum value</value>
	public Int32 Maximum()
	{
		return this.max;
	}

	/// <summary>
	/// Indicates the direction the slider points to.
	/// </summary>
	/// <returns>ProgressMode representing direction of slider</returns>
	public ProgressMode TickPlacement()
	{
		return this.direction;
	}

	/// <summary>
	/// Gets or sets the direction of the control.
	/// </summary>
	/// <value>
	/// Direction to set. The direction can
	/// be up or down if the orientation is vertical. and
	/// left or right if the orientation is horizontal.
	/// </value>
	public void TickPlacement(ProgressMode d)
	{
		switch(this.orientation)
		{
			case global::Orientation.Horizontal:
				// Horizontal tracks accept only Left or Right and vertical tracks only Up or Down;
				// anything else throws and leaves the direction unchanged.
				if(d == ProgressMode.Up || d == ProgressMode.Down)
				{
					throw new System.ArgumentException(StringResolver.Resolve(963759377));
				}
				break;
			
			case global::Orientation.Vertical:
				if(d == ProgressMode.Left || d == ProgressMode.Right)
				{
					throw new System.ArgumentException(StringResolver.Resolve(963759502));
				}
				break;
		}
		
		this.direction = d;
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Gets or sets the orientation of the control (vertical/horziontal)
	/// </summary>
	/// <value>
	/// Orientation to set the control to.
	/// Can be either Vertical or Horizontal.
	/// </value>
	public void Orientation(Orientation o)
	{
		// Width and height are swapped only when the orientation changes.
		if(this.orientation == global::Orientation.Horizontal && o == global::Orientation.Vertical) // Swap Height/Width between Horizontal/Vertical
		{
			Size = new Size(Size.Height, Size.Width);
		}
		else if(this.orientation == global::Orientation.Vertical && o == global::Orientation.Horizontal)
		{
			Size = new Size(Size.Height, Size.Width);
		}
		
		// The orientation must be stored before TickPlacement runs, because TickPlacement rejects
		// directions that do not match the current orientation.
		this.orientation = o;
		if(o == global::Orientation.Vertical)
		{
			if(this.direction != ProgressMode.Up && this.direction != ProgressMode.Down)
			{
				// Defaults to Up
				this.TickPlacement(ProgressMode.Up);
			}
		}
		if(o == global::Orientation.Horizontal)
		{
			if(this.direction != ProgressMode.Left && this.direction != ProgressMode.Right)
			{
				// Defaults to Right
				this.TickPlacement(ProgressMode.Right);
			}
		}
		
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Indicates whether orientation is vertical or horizontal
	/// </summary>
	/// <returns>Orientation representing whether control is horizontal or vertical</returns>
	public Orientation Orientation()
	{
		return this.orientation;
	}

	/// <summary>
	/// Sets the border color of the track.
	/// </summary>
	/// <param name="c">The color to assign to the border</param>
	public void BorderColor(Color c)
	{
		this.trackBorderColor = c;
		this.Invalidate();
	}

	/// <summary>
	/// Returns the border color of the track.
	/// </summary>
	/// <returns>Color representing border color</returns>
	public Color BorderColor()
	{
		return this.trackBorderColor;
	}

	/// <summary>
	/// Sets the fill-in color of the track.
	/// </summary>
	/// <param name="c">The color to assign to the fill-in</param>
	public void FillColor(Color c)
	{
		this.fillcolor = c;
		this.Invalidate();
	}

	/// <summary>
	/// Returns the fill-in color of the track.
	/// </summary>
	/// <returns>Color representing fill-in color</returns>
	public Color FillColor()
	{
		return this.fillcolor;
	}

	/// <summary>
	/// Assigns the shape of the thumb
	/// </summary>
	/// <param name="s">The shape of the thumb</param>
	public void ThumbStyle(ProgressMarker s)
	{
		if(this.orientation == global::Orientation.Horizontal)
		{
			if(s == ProgressMarker.Ellipse)
			{
				// An elliptical thumb needs the track at least as long as it is thick, so the
				// control is widened to a square when needed.
				if(this.Width < this.Height)	// Make square
				{
					this.Width = this.Height;
				}
				
				this.thumbSize = this.Height;
			}
		}
		if(this.orientation == global::Orientation.Vertical)
		{
			if(s == ProgressMarker.Ellipse)
			{
				if(this.Height < this.Width)	// Make square
				{
					this.Height = this.Width;
				}
				
				this.thumbSize = this.Width;
			}
		}
		
		this.shape = s;
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Returns the shape of the thumb
	/// </summary>
	/// <returns>ProgressMarker representing shape of the thumb</returns>
	public ProgressMarker ThumbStyle()
	{
		return this.shape;
	}


	/// <summary>
	/// Sets the border color of the thumb.
	/// </summary>
	/// <param name="c">The color to assign to the thumb border</param>
	public void ThumbColor(Color c)
	{
		this.thumbBorderColor = c;
		this.Invalidate();
	}

	/// <summary>
	/// Indicates the border color of the thumb.
	/// </summary>
	/// <returns>Color representing thumb border color</returns>
	public Color ThumbColor()
	{
		return this.thumbBorderColor;
	}

	/// <summary>
	/// Gets or sets the fill color of the thumb.
	/// </summary>
	/// <value>
	/// Color to fill the thumb with.
	/// </value>
	public void HighlightColor(Color c)
	{
		this.thumbFillColor = c;
		this.Invalidate();
	}

	/// <summary>
	/// Indicates the fill color of the thumb
	/// </summary>
	/// <returns>Color representing thumb fill color</returns>
	public Color HighlightColor()
	{
		return this.thumbFillColor;
	}

	/// <summary>
	/// Gets or sets the control's position.
	/// </summary>
	/// <value>
	/// Integer representing the position of the control.
	/// </value>
	public void Value(Int32 p)
	{
		// Out-of-range values are clamped silently instead of rejected; listeners hear of the
		// change when the next paint rebuilds the thumb.
		if(p <= this.min)
		{
			p = this.min;
		}
		if(p >= this.max)
		{
			p = this.max;
		}
		
		this.position = p;
		this.thumbrect = System.Drawing.Rectangle.Empty; // Recalculate thumb rectangle
		
		this.Invalidate();
	}

	/// <summary>
	/// Indicates the position of the control.
	/// </summary>
	/// <returns>Integer representing the position</returns>
	public Int32 Value()
	{
		return this.position;
	}

	/// <summary>
	/// Used to return the lowword of an uint
	/// </summary>
	/// <param name="x">uint to cast</param>
	/// <returns>ushort representing lower 16 bits</returns>
	public static ushort LowWord(uint x)
	{
		// Example: 0x00320010 gives 0x0010, which is 16.
		return (ushort) (x & 0xffff);
	}
	/// <summary>
	/// Used to return the hi-word of an uint
	/// </summary>
	/// <param name="x">uint to cast</param>
	/// <returns>ushort representing upper 16 bits</returns>
	public static ushort HighWord(uint x)
	{
		// Example: 0x00320010 gives 0x0032, which is 50.
		return (ushort) (x >> 16 & 0xffff);
	}

	/// <summary>
	/// Adds the specified ScrollHandler to the Scroll event
	/// </summary>
	/// <param name="value">The ScrollHandler to add as an event listener</param>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddScroll(ScrollHandler value)
	{
		// Synchronized locks on this instance; Combine returns a new delegate, so the field must
		// be reassigned.
		this.scroll = (ScrollHandler) Delegate.Combine(this.scroll, value);
	}
	/// <summary>
	/// Removes the specified ScrollHandler from the Scroll event
	/// </summary>
	/// <param name="value">ScrollHandler to remove as an event listener</param>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveScroll(ScrollHandler value)
	{
		// Removing a handler that was never added leaves the list unchanged; removing the last one
		// sets the field to null.
		this.scroll = (ScrollHandler) Delegate.Remove(this.scroll, value);
	}
	/// <summary>
	/// Adds the specified ValueChangedHandler to the ValueChanged event
	/// </summary>
	/// <param name="value">The ValueChangedHandler to add as an event listener</param>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddValueChanged(ValueChangedHandler value)
	{
		this.valueChanged = (ValueChangedHandler) Delegate.Combine(this.valueChanged, value);
	}
	/// <summary>
	/// Removes the specified ValueChangedHandler from the ValueChanged event
	/// </summary>
	/// <param name="value">ValueChangedHandler to remove as an event listener</param>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveValueChanged(ValueChangedHandler value)
	{
		this.valueChanged = (ValueChangedHandler) Delegate.Remove(this.valueChanged, value);
	}
	/// <summary>
	/// Raises the ValueChanged event
	/// </summary>
	protected void OnValueChanged()
	{
		// A listener that throws is caught and reported in a message box so mouse handling and
		// painting carry on; handlers after the failing one in the invocation list are not called
		// for that event.
		try
		{
			if(this.valueChanged != null)
			{
				this.valueChanged(this, new System.EventArgs());
			}
		}
		catch(System.Exception excep)
		{
			MessageBox.Show(StringResolver.Resolve(963759141) + excep.Message);
		}
	}

	/// <summary>
	/// Raises the Scroll event
	/// </summary>
	protected void OnScroll()
	{
		try
		{
			if(this.scroll != null)
			{
				this.scroll(this, new System.EventArgs());
			}
		}
		catch(System.Exception excep)
		{
			MessageBox.Show(StringResolver.Resolve(963759118) + excep.Message);
		}
	}

	/// <summary>
	/// Processes Windows messages
	/// </summary>
	/// <param name="m">Windows Message Structure</param>
	protected override void WndProc(ref Message m)
	{
		const int WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202, WM_MOUSEMOVE = 0x0200;
		
		if(m.Msg == WM_LBUTTONDOWN)
		{
			// The low word of LParam is x and the high word y, both read as unsigned, so a
			// coordinate of -1 arrives as 65535.
			System.Drawing.Point p = new System.Drawing.Point(LowWord((uint)(int) m.LParam), HighWord((uint)(int) m.LParam)); // Where user clicked
			
			if(this.thumbrect.Contains(p))		// User clicked on the thumb
			{
				// Stops a second button-down without an up from resetting the grab offset
				// mid-drag.
				if(this.dragging == false)
				{
					this.dragging = true;
					switch(this.orientation)
					{
						case global::Orientation.Horizontal:
							// Records where inside the thumb it was grabbed, so during a drag the
							// same point of the thumb stays under the pointer instead of the thumb
							// jumping to the cursor.
							this.grabOffset = p.X - this.thumbrect.X;
							break;
			
						case global::Orientation.Vertical:
							this.grabOffset = p.Y - this.thumbrect.Y;
							break;
					}
				}
			}
			else // User wants to repostion the scrolling box by clicking on the track
			{
				Int32 change = 0;
				switch(this.orientation)
				{
					case global::Orientation.Horizontal:
						// Centres the thumb on the click but stops it one pixel inside either
						// edge; a move that would reach the right edge is cut so Right ends at
						// Width - 1.
						if(this.thumbrect.Right + (p.X - this.thumbrect.X - this.thumbrect.Width / 2) >= this.Width)
						{
							change = (this.Width - this.thumbrect.Right - 1);
						}
						else if(this.thumbrect.Left + (p.X - this.thumbrect.X - this.thumbrect.Width / 2) <= 0)
						{
							// Moves the left edge exactly to x = 1.
							change = (this.thumbrect.Left - 1) * -1;
						}
						else
						{
							change = (p.X - this.thumbrect.X - this.thumbrect.Width / 2);
						}
						
						this.thumbrect.Offset(change, 0);
						// Inverts the mapping used in PaintTrack. The thumb's left edge runs from
						// 1 to Width - thumbSize - 1, a travel of Width - thumbSize - 2. With
						// width 150 and thumb 25 the travel is 123, so X = 1 gives 0 and X = 124
						// gives 123 * 100 / 123 = 100. The result stays relative to min until min
						// is added below.
						this.position = (this.thumbrect.X - 1) * (this.max - this.min) / (this.Width - this.thumbSize - 2);
						
						if(this.direction == ProgressMode.Left)
						{
							// Mirrors for a reversed track: (position - range) * -1 equals range -
							// position, so 30 of 100 becomes 70.
							this.position = (this.position - (this.max - this.min)) * -1;
						}
						break;
						
					case global::Orientation.Vertical:
						if(this.thumbrect.Bottom + (p.Y - this.thumbrect.Y - this.thumbrect.Height / 2) >= this.Height)
						{
							change = (this.Height - this.thumbrect.Bottom - 1);
						}
						else if(this.thumbrect.Top + (p.Y - this.thumbrect.Y - this.thumbrect.Height / 2) <= 0)
						{
							change = (this.thumbrect.Top - 1) * -1;
						}
						else
						{
							change = (p.Y - this.thumbrect.Y - this.thumbrect.Height / 2);
						}
						
						this.thumbrect.Offset(0, change);
						this.position = (this.thumbrect.Y - 1) * (this.max - this.min) / (this.Height - this.thumbSize - 2);
						
						if(this.direction == ProgressMode.Down)
						{
							this.position = (this.position - (this.max - this.min)) * -1;
						}
						break;
				}
				
				this.position += this.min;
				this.Invalidate();
				// Events fire only when the thumb moved, but position is recomputed and the
				// control repainted even when change is zero.
				if(change != 0)
				{
					this.OnValueChanged();
					this.OnScroll();
				}
			}
			
			// Any left click takes focus, whether on the thumb or the track.
			this.Focus();
		}
		
		if(m.Msg == WM_LBUTTONUP)
		{
			this.dragging = false;
		}
		
		if(m.Msg == WM_MOUSEMOVE)
		{
			System.Drawing.Point p = new System.Drawing.Point(LowWord((uint)(int) m.LParam), HighWord((uint)(int) m.LParam));
			
			if(this.dragging)
			{
				// Points outside the client area, including wrapped negative coordinates, are
				// ignored and the thumb stays where it was.
				if(this.ClientRectangle.Contains(p))
				{
					Int32 change = 0;
					try
					{
						switch(this.orientation)
						{
							case global::Orientation.Horizontal:
								// p.X - grabOffset is the left edge the drag asks for; change is its
								// distance from the current one, clamped the same way as a click
								// on the track.
								if(this.thumbrect.Right + (p.X - this.thumbrect.X - this.grabOffset) >= this.Width)
								{
									change = (this.Width - this.thumbrect.Right - 1);
								}
								else if(this.thumbrect.Left + (p.X - this.thumbrect.X - this.grabOffset) <= 0)
								{
									change = (this.thumbrect.Left - 1) * -1;
								}
								else
								{
									change = (p.X - this.thumbrect.X - this.grabOffset);
								}
								
								this.thumbrect.Offset(change, 0);
								this.position = (this.thumbrect.X - 1) * (this.max - this.min) / (this.Width - this.thumbSize - 2);
								
								if(this.direction == ProgressMode.Left)
								{
									this.position = (this.position - (this.max - this.min)) * -1;
								}
								break;
								
							case global::Orientation.Vertical:
								if(this.thumbrect.Bottom + (p.Y - this.thumbrect.Y - this.grabOffset) >= this.Height)
								{
									change = (this.Height - this.thumbrect.Bottom - 1);
								}
								else if(this.thumbrect.Top + (p.Y - this.thumbrect.Y - this.grabOffset) <= 0)
								{
									change = (this.thumbrect.Top - 1) * -1;
								}
								else
								{
									change = (p.Y - this.thumbrect.Y - this.grabOffset);
								}
								
								this.thumbrect.Offset(0, change);
								this.position = (this.thumbrect.Y - 1) * (this.max - this.min) / (this.Height - this.thumbSize - 2);
								
								if(this.direction == ProgressMode.Down)
								{
									this.position = (this.position - (this.max - this.min)) * -1;
								}
								break;
						}
					}
					catch(System.Exception)
					{
						// Thumb on bounds ignore
					}
					finally
					{
						// The branches above leave position relative to min; adding min here maps
						// it back into the min..max range.
						this.position += this.min;
						this.Invalidate();
						if(change != 0)
						{
							this.OnValueChanged();
							this.OnScroll();
						}
					}
				}
			}
		}
		
		// Always forwarded so the base class still raises the ordinary mouse events.
		base.WndProc (ref m);
	}

	/// <summary>
	/// Encapsulates the method that handles a change in
	/// the value of the control.
	/// </summary>
	public delegate void ValueChangedHandler(object sender, System.EventArgs e);

	/// <summary>
	/// Disposes of the control.
	/// </summary>
	/// <param name="disposing">True to dispose of managed resources</param>
	protected override void Dispose( Boolean disposing )
	{
		if(disposing && this.components != null)
		{
			this.components.Dispose();
		}
		
		base.Dispose(disposing);
	}

	/// <summary>
	/// Called when the size of the control has changed
	/// </summary>
	/// <param name="e">EventArgs representing event arguments</param>
	protected override void OnSizeChanged(System.EventArgs e)
	{
		// The thumb is rebuilt from the new size at the next paint.
		this.thumbrect = System.Drawing.Rectangle.Empty;
		
		base.OnSizeChanged (e);
	}

	/// <summary>
	/// Paints the control
	/// </summary>
	/// <param name="e">PaintEventArgs representing event arguments</param>
	protected override void OnPaint(PaintEventArgs e)
	{
		if(this.fillcolor != System.Drawing.Color.Empty)
		{
			new SolidBrush(this.fillcolor).Dispose();
		}
		else
		{
			new SolidBrush(System.Drawing.Color.FromName(StringResolver.Resolve(963759209))).Dispose();
		}
		this.PaintTrack(e.Graphics);
		base.OnPaint(e);
	}

	/// <summary>
	/// Paints the track and the thumb
	/// </summary>
	/// <param name="g">Graphics object</param>
	protected void PaintTrack(Graphics g)
	{
		bool raiseEvents = false;
		// An empty thumbrect marks the cached thumb geometry as stale; every setter and
		// OnSizeChanged clear it. Each rebuild here also raises ValueChanged and Scroll from the
		// finally block, so programmatic changes notify listeners on the next paint rather than
		// when the setter runs, and they fire even if drawing throws.
		if(this.thumbrect == System.Drawing.Rectangle.Empty) // Force a thumb calc
		{
			raiseEvents = true;
		}
		try
		{
			System.Drawing.Color.FromName(StringResolver.Resolve(963759209));
			
			Color border;
			
			if(this.Parent != null)
			{
				border = this.Parent.BackColor;
			}
			
			// Calculate Thumb position
			
			switch(this.orientation)
			{
				case global::Orientation.Horizontal:
					if(this.thumbrect == System.Drawing.Rectangle.Empty)
					{
						// Maps the value onto the travel of the thumb's left edge. Example: value
						// 25 in 0..100, client width 150, thumb 25 gives 25 * 125 / 100 = 31.
						Int32 x = (this.position - this.min) * (this.ClientRectangle.Width - this.thumbSize) / (this.max - this.min);
						
						// Keeps the thumb off the one-pixel border at either end: 0 becomes 1, and
						// 125 (the far end in the example) becomes 124.
						if(x == 0)
						{
							x ++;
						}
						if(x + this.thumbSize == this.ClientRectangle.Width)
						{
							x --;
						}
						
						// Any direction other than Right mirrors the position, so x becomes width
						// - thumbSize - x and 31 turns into 94.
						if(this.direction != ProgressMode.Right)
						{
							x = (x - this.ClientRectangle.Width + this.thumbSize) * -1;
						}
						
						// The thumb is inset one pixel at top and bottom to stay inside the track
						// border.
						this.thumbrect = new System.Drawing.Rectangle(x, 1, this.thumbSize, this.ClientRectangle.Height - 2);
					}
					break;
				case global::Orientation.Vertical:
					if(this.thumbrect == System.Drawing.Rectangle.Empty)
					{
						Int32 y = (this.position - this.min) * (this.ClientRectangle.Height - this.thumbSize) / (this.max - this.min);
						
						if(y == 0)
						{
							y ++;
						}
						if(y + this.thumbSize == this.ClientRectangle.Height)
						{
							y --;
						}
						
						if(this.direction != ProgressMode.Up)
						{
							y = (y - this.ClientRectangle.Height + this.thumbSize) * -1;
						}
						
						this.thumbrect = new System.Drawing.Rectangle(1, y, this.ClientRectangle.Width - 2, this.thumbSize);
					}
					break;
			}
			
			// Draw background and track
			
			GraphicsPath path;
			
			switch(this.shape)
			{
				// The track is drawn first so the thumb paints over it.
				case ProgressMarker.Rectangle: // Draw rectangle
					this.DrawBorderedRectangle(this.ClientRectangle, this.fillcolor, this.trackBorderColor, g);
					
					Region reg = new Region(this.ClientRectangle);
					
					Region slider = new Region(this.thumbrect);
					
					this.DrawBorderedRectangle(this.thumbrect, this.thumbFillColor, this.thumbBorderColor, g);
					reg.Dispose();
					slider.Dispose();
					break;
					
				case ProgressMarker.Ellipse: // Draw circle
					path = this.DrawThumbPath(this.ClientRectangle, this.trackBorderColor, g);
					reg = new Region(path);
					this.FillRegionGradient(path, this.fillcolor, g);
					reg.Dispose();
					path.Dispose();
					
					// Force circle thumb for track
					if(this.thumbrect.Width != this.thumbrect.Height)
					{
						// A horizontal ellipse thumb takes its size from the client height,
						// overriding thumbSize; a vertical one uses the client width the same way.
						if(this.orientation == global::Orientation.Horizontal)
						{
							this.thumbrect = new System.Drawing.Rectangle(this.thumbrect.Location, new System.Drawing.Size(this.ClientRectangle.Height, this.ClientRectangle.Height - 2));
						}
						else
						{
							this.thumbrect = new System.Drawing.Rectangle(this.thumbrect.Location, new System.Drawing.Size(this.ClientRectangle.Width - 2, this.ClientRectangle.Width));
						}
					}
					
					GraphicsPath epath = this.DrawThumbPath(this.thumbrect, this.thumbBorderColor, g);
					reg = new Region(epath);
					this.FillRegionGradient(epath, this.thumbFillColor, g);
					reg.Dispose();
					epath.Dispose();
					break;
			}
		}
		catch(System.Exception ex)
		{
			// The exception is rewrapped as a plain Exception keeping only its message; the
			// finally block still raises pending events before it propagates.
			throw new System.Exception(StringResolver.Resolve(963759231) + ex.Message);
		}
		finally
		{
			if(raiseEvents)
			{
				this.OnValueChanged();
				this.OnScroll();
			}
		}
	}


	/// <summary>
	/// Paints the specified rectangle and draws a border and gradient for the control
	/// </summary>
	/// <param name="rect">Rectangle representing the outer region of the control</param>
	/// <param name="c1">The body background color of the control</param>
	/// <param name="c2">The pen color used to paint the border</param>
	/// <param name="g">Graphics object</param>
	protected void DrawBorderedRectangle(System.Drawing.Rectangle rect, Color c1, Color c2, Graphics g)
	{
		Pen pen = new Pen(c2, this.pensize);
		// GDI+ outlines cover width + 1 pixels, so one is subtracted to keep the border inside
		// rect.
		g.DrawRectangle(pen, new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
		pen.Dispose();
		
		// The fill starts one pixel in so it does not cover the border just drawn.
		rect = new System.Drawing.Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
		
		SolidBrush brush = new SolidBrush(
			System.Windows.Forms.ControlPaint.Dark(c1)
		);
		g.FillRectangle(brush, rect);
		brush.Dispose();
		
		// Draw gradient border sections for fill and buffer space
		
		switch(this.orientation)
		{
			case global::Orientation.Horizontal:
				Rectangle top = new Rectangle(
					rect.X,
					rect.Y,
					rect.Width,
					rect.Height / 2
				);
				Rectangle bot = new Rectangle(
					rect.X,
					rect.Height / 2,
					rect.Width,
					rect.Height / 2
				);
				// The top half shades from Dark(c1) at its edge to c1 at the middle and the bottom
				// half back again, giving a raised look.
				LinearGradientBrush brush2 = new LinearGradientBrush(
					new Point(top.Width / 2, top.Top), 
					new Point(top.Width / 2, top.Bottom), 
					System.Windows.Forms.ControlPaint.Dark(c1),   // light
					c1   // dark
				);
				
				g.FillRectangle(
					brush2,
					top
				);
				
				brush2.Dispose();
				
				// Starting one pixel above the half keeps the first filled row off the gradient's
				// start boundary.
				brush2 = new LinearGradientBrush(
					new Point(bot.Width / 2, bot.Top - 1), 
					new Point(bot.Width / 2, bot.Bottom), 
					c1,   // light
					System.Windows.Forms.ControlPaint.Dark(c1)   // dark
				);
				
				g.FillRectangle(
					brush2,
					bot
				);
				
				brush2.Dispose();
				break;
				
			case global::Orientation.Vertical:
				Rectangle lef = new Rectangle(
					rect.X,
					rect.Y,
					rect.Width / 2,
					rect.Height
				);
				Rectangle rit = new Rectangle(
					rect.Width / 2,
					rect.Y,
					rect.Width / 2,
					rect.Height
				);
				brush2 = new LinearGradientBrush(
					new Point(lef.Left, lef.Height / 2), 
					new Point(lef.Right, lef.Height / 2), 
					System.Windows.Forms.ControlPaint.Dark(c1),   // light
					c1   // dark
				);
				
				g.FillRectangle(
					brush2,
					lef
				);
				
				brush2.Dispose();
				
				brush2 = new LinearGradientBrush(
					new Point(rit.Left - 1, rit.Height / 2), 
					new Point(rit.Right, rit.Height / 2),
					c1,   // light
					System.Windows.Forms.ControlPaint.Dark(c1)   // dark
				);
				
				g.FillRectangle(
					brush2,
					rit
				);
				
				brush2.Dispose();
				break;
		}
	}

	/// <summary>
	/// Fills the specified path with a gradient
	/// </summary>
	/// <param name="path">GraphicsPath representing the region to fill</param>
	/// <param name="c">The body color of the region</param>
	/// <param name="g">Graphics object</param>
	protected void FillRegionGradient(GraphicsPath path, Color c, Graphics g)
	{
		Region pathr1 = new Region(path);
		
		Region pathr2 = new Region(path);
		
		
		SolidBrush brush = new SolidBrush(
			System.Windows.Forms.ControlPaint.Dark(c)
		);
		g.FillRegion(brush, pathr1);
		brush.Dispose();
		
		// Draw gradient border sections for fill and buffer space
		
		switch(this.orientation)
		{
			case global::Orientation.Horizontal:
				Rectangle top = new Rectangle(
					Rectangle.Truncate(path.GetBounds()).X,
					Rectangle.Truncate(path.GetBounds()).Y,
					Rectangle.Truncate(path.GetBounds()).Width,
					Rectangle.Truncate(path.GetBounds()).Height / 2
				);
				Rectangle bot = new Rectangle(
					Rectangle.Truncate(path.GetBounds()).X,
					Rectangle.Truncate(path.GetBounds()).Height / 2,
					Rectangle.Truncate(path.GetBounds()).Width,
					Rectangle.Truncate(path.GetBounds()).Height / 2
				);
				
				// Clipping each copy of the path region to one half keeps each gradient inside the
				// rounded outline.
				pathr1.Intersect(top);
				pathr2.Intersect(bot);
				
				LinearGradientBrush brush2 = new LinearGradientBrush(
					new Point(top.Width / 2, top.Top), 
					new Point(top.Width / 2, top.Bottom), 
					System.Windows.Forms.ControlPaint.Dark(c),   // light
					c   // dark
				);
				
				g.FillRegion(
					brush2,
					pathr1
				);
				brush2.Dispose();
				
				brush2 = new LinearGradientBrush(
					new Point(bot.Width / 2, bot.Top - 1), 
					new Point(bot.Width / 2, bot.Bottom), 
					c,   // light
					System.Windows.Forms.ControlPaint.Dark(c)   // dark
				);
				
				g.FillRegion(
					brush2,
					pathr2
				);
				
				brush2.Dispose();
				break;
				
			case global::Orientation.Vertical:
				Rectangle lef = new Rectangle(
					Rectangle.Truncate(path.GetBounds()).X,
					Rectangle.Truncate(path.GetBounds()).Y,
					Rectangle.Truncate(path.GetBounds()).Width / 2,
					Rectangle.Truncate(path.GetBounds()).Height
				);
				Rectangle rit = new Rectangle(
					Rectangle.Truncate(path.GetBounds()).Width / 2,
					Rectangle.Truncate(path.GetBounds()).Y,
					Rectangle.Truncate(path.GetBounds()).Width / 2,
					Rectangle.Truncate(path.GetBounds()).Height
				);
				
				pathr1.Intersect(lef);
				pathr2.Intersect(rit);
				
				brush2 = new LinearGradientBrush(
					new Point(lef.Left, lef.Height / 2), 
					new Point(lef.Right, lef.Height / 2), 
					System.Windows.Forms.ControlPaint.Dark(c),   // light
					c   // dark
				);
				
				g.FillRegion(
					brush2,
					pathr1
				);
				
				brush2.Dispose();
				
				brush2 = new LinearGradientBrush(
					new Point(rit.Left - 1, rit.Height / 2), 
					new Point(rit.Right, rit.Height / 2),
					c,   // light
					System.Windows.Forms.ControlPaint.Dark(c)   // dark
				);
				
				g.FillRegion(
					brush2,
					pathr2
				);
				
				brush2.Dispose();
				break;
		}
		pathr1.Dispose();
		pathr2.Dispose();
	}

	/// <summary>
	/// Draw rounded outline and return its path
	/// </summary>
	protected GraphicsPath DrawThumbPath(Rectangle rect, Color c, Graphics g)
	{
		GraphicsPath path = new GraphicsPath();
		
		try
		{
			Pen pen = new Pen(c, this.pensize + 1);
			
			switch(this.orientation)
			{
				case global::Orientation.Horizontal:
					// Draw from left to right
					Rectangle leftCap = new System.Drawing.Rectangle(
						rect.X,
						rect.Y + 1,
						rect.Height - 1,
						rect.Height - 2
					);
					Rectangle rightCap = new System.Drawing.Rectangle(
						rect.X  + rect.Width - rect.Height,
						rect.Y + 1,
						rect.Height - 1,
						rect.Height - 2
					);
					// GDI+ angles run clockwise from the positive x axis: the left arc sweeps from
					// bottom through left to top, the right arc from top through right to bottom,
					// and the two lines join them into a pill. With a 150 by 25 rect the arcs are
					// 24 by 23 and the right one starts at x + 125.
					path.AddArc(leftCap, 90, 180);
					path.AddLine(leftCap.X + leftCap.Width / 2 + 2, leftCap.Top + 1,
						rightCap.X + rightCap.Width / 2 - 1, rightCap.Top + 1);
					path.AddArc(rightCap, 270, 180);
					path.AddLine(rightCap.X + rightCap.Width / 2, rightCap.Bottom,
						leftCap.X + leftCap.Width / 2, leftCap.Bottom);
					
					path.CloseFigure();
					
					// The outline is drawn here and the same path is returned so the caller can
					// fill it.
					g.DrawPath(pen, path);
					break;
					
				case global::Orientation.Vertical:
					// Draw from top down
					Rectangle topCap = new System.Drawing.Rectangle(
						rect.X + 1,
						rect.Y,
						rect.Width - 2,
						rect.Width - 1
					);
					Rectangle bottomCap = new System.Drawing.Rectangle(
						rect.X + 1,
						(rect.Y + (rect.Height - rect.Width)),
						rect.Width - 2,
						rect.Width - 1
					);
					// The top arc sweeps from left over the top to right, the bottom arc from
					// right under to left.
					path.AddArc(topCap, 180, 180);
					path.AddLine(topCap.Right, topCap.Y + topCap.Height / 2,
						bottomCap.Right, bottomCap.Y + bottomCap.Height / 2 + 1);
					path.AddArc(bottomCap, 0, 180);
					path.AddLine(bottomCap.Left + 1, bottomCap.Y + bottomCap.Height / 2 - 1,
						topCap.Left + 1, topCap.Y + topCap.Height / 2 + 2);
					
					path.CloseFigure();
					g.DrawPath(pen, path);
					break;
			}
			pen.Dispose();
		}
		catch(System.Exception ex)
		{
			// Failures surface as a plain Exception carrying the inner message.
			throw new System.Exception(StringResolver.Resolve(963759170) + ex.Message);
		}
		
		return path;
	}

	/// <summary>
	/// Encapsulates the method that handles scrolling
	/// of the control.
	/// </summary>
	public delegate void ScrollHandler(object sender, System.EventArgs e);
}

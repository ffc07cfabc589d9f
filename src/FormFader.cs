using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Fades a form in.
/// </summary>
public sealed class FormFader
{
    /// <summary>
    /// Event to attach to processing when finished
    /// </summary>
    private EventHandler completed;
    /// <summary>
    /// Used as the interval of stopTimer. It must be at least 1 when a completed handler is
    /// attached, since a Windows Forms timer rejects an interval below 1.
    /// </summary>
    private int closeDelay = 100;
    private double opacityStep;
    private System.Windows.Forms.Form targetForm;
    private System.Windows.Forms.Timer fadeTimer;
    private System.Windows.Forms.Timer stopTimer;
    /// <summary>
    /// Length of time to fade in the form
    /// </summary>
    private int duration = 2000;
    /// <summary>
    /// Opacity of form while it fades in
    /// </summary>
    private double startOpacity = 0.10;
    /// <summary>
    /// Opacity of form when it has finished fading in
    /// </summary>
    private double endOpacity = 1.0;
    /// <summary>
    /// Control the timer ticks speed 120 is a good smooth value need to be bigger for slower CPU than mine
    /// </summary>
    private static int timerSpeed=120;

    public bool autoHide = false;
    /// <summary>
    /// Cleared when the fader has finished fading in
    /// </summary>
    public bool isAnimating = false;

    /// <summary>
    /// Default constructor
    /// </summary>
    public FormFader()
    {
    }

    /// <summary>
    /// Creates the fader and fades in the form
    /// </summary>
    /// <param name="form">Form to fade in</param>
    public FormFader(System.Windows.Forms.Form form)
    {
        targetForm = form;
        // This constructor starts fading at once. The two-argument one does not, and the caller
        // must call Start.
        Reset();
    }

    /// <summary>
    /// Creates the fader for the form
    /// </summary>
    /// <param name="form">Form to fade in</param>
    /// <param name="duration">Length of time to fade in MilliSeconds</param>
    public FormFader(	System.Windows.Forms.Form form, int duration)
    {
        targetForm = form;
        // Stored as given here, without the Abs applied by the Duration setter.
        this.duration = duration;
    }

    /// <summary>
    /// Resets fader back to original state and starts fading in
    /// </summary>
    private void Reset()
    {
        isAnimating = false;
        autoHide = false;
        startOpacity = 0.10;
        endOpacity = 1.0;
        this.CloseDelay(100);
        // Overrides the 2000 default. Step = 0.9 / 100 × 120 = 1.08, so the first tick reaches
        // full opacity.
        this.duration = 100;
        this.Start();
    }

    /// <summary>
    /// Adds method to event handler
    /// </summary>
    /// <param name="e">EventHandler to add</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompleted(EventHandler e)
    {
        this.completed += e;
    }

    /// <summary>
    /// Removes method from event handler
    /// </summary>
    /// <param name="e">EventHandler to remove</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompleted(EventHandler e)
    {
        this.completed-= e;
    }

    /// <summary>
    /// Fade's form in
    /// </summary>
    public void Start()
    {
        // Opacity is set before Show so the form never appears at full opacity first.
        targetForm.Opacity = this.startOpacity;
        isAnimating = true;
        
        targetForm.Show();
        fadeTimer = new System.Windows.Forms.Timer();
        fadeTimer.Interval = FormFader.timerSpeed;
        fadeTimer.Tick +=new EventHandler (FadeTick);
        fadeTimer.Enabled = true;
        // Opacity added per tick = (end − start) / duration × tick interval. For 2000 ms that is
        // 0.9 / 2000 × 120 = 0.054, about 17 ticks.
        this.opacityStep = ((this.endOpacity - this.startOpacity) / this.duration * FormFader.timerSpeed);
    }

    /// <summary>
    /// Ticks event handler which adds to the opacity of form untill it reaches mas opacity
    /// </summary>
    private void FadeTick(object sender, EventArgs e)
    {
        targetForm.Opacity +=this.opacityStep;
        // Form.Opacity clamps to 0..1, so this test can only pass while endOpacity is at most 1.
        if (targetForm.Opacity >= this.endOpacity)
        {
            fadeTimer.Dispose();
            this.isAnimating = false;
            // Only handlers attached by the time the fade ends are called.
            if (completed != null)
            {
                //If waiting a certain amount of time till calling the event the create a timer for it
                if (completed != null)
                {
                    stopTimer = new System.Windows.Forms.Timer();
                    stopTimer.Interval = closeDelay;
                    // KillTimer is added before the completed handlers, so the timer is disposed
                    // on its first tick and they run once.
                    stopTimer.Tick+=new EventHandler (KillTimer);
                    stopTimer.Tick+= completed;
                    stopTimer.Start ();
                }
            }
        }
    }

    /// <summary>
    /// Kills timer when it fires
    /// </summary>
    private void KillTimer(object sender,EventArgs e)
    {
        stopTimer.Dispose();
    }

    #region Accessors
    /// <summary>
    /// Gets fader's form
    /// </summary>
    public System.Windows.Forms.Form TargetForm()
    {
        return targetForm;
    }

    /// <summary>
    /// Sets fader's form
    /// </summary>
    public void TargetForm(System.Windows.Forms.Form value)
    {
        targetForm=value;
    }

    /// <summary>
    /// Gets length of processing in milliseconds
    /// </summary>
    public int Duration()
    {
        return duration;
    }

    /// <summary>
    /// Sets length of processing in milliseconds
    /// </summary>
    public void Duration(int value)
    {
        // Abs throws OverflowException for int.MinValue. The same holds for CloseDelay.
        duration=System.Math.Abs(value);
    }

    /// <summary>
    /// Gets opacity while faiding
    /// </summary>
    public double StartOpacity()
    {
        return startOpacity;
    }

    /// <summary>
    /// Sets opacity while faiding
    /// </summary>
    public void StartOpacity(double value)
    {
        // Abs removes the sign, but nothing caps the value at 1.
        startOpacity=System.Math.Abs(value);
    }
    
    /// <summary>
    /// Gets opacity of form when finished faiding
    /// </summary>
    public double EndOpacity()
    {
        return endOpacity;
    }

    /// <summary>
    /// Sets opacity of form when finished faiding
    /// </summary>
    public void EndOpacity(double value)
    {
        endOpacity=System.Math.Abs(value);
    }

    /// <summary>
    /// Gets number of milliseconds to wait till calling completed events
    /// </summary>
    public int CloseDelay()
    {
        return closeDelay;
    }

    /// <summary>
    /// Sets number of milliseconds to wait till calling completed events
    /// </summary>
    public void CloseDelay(int value)
    {
        closeDelay = System.Math.Abs(value);
    }
    #endregion
}

// Stand-in for the YiJie channel SDK's Android AlertDialog wrapper, as Letterboxing.cs uses it.
// show() puts the dialog in AlertDialog.Shown; the host answers it with PressPositive/PressNegative.
using UnityEngine;

public class AlertDialog
{
    /// <summary>The dialog on screen (the last shown), null when none or after a button is pressed.</summary>
    public static AlertDialog Shown;

    public string title, message, positiveText, negativeText;
    public DialogOnClickListener positiveListener, negativeListener;

    public AlertDialog(AndroidJavaObject activity) { }

    public void setTitle(string title) { this.title = title; }
    public void setMessage(string message) { this.message = message; }

    public void setPositiveButton(string text, DialogOnClickListener listener)
    {
        positiveText = text;
        positiveListener = listener;
    }

    public void setNegativeButton(string text, DialogOnClickListener listener)
    {
        negativeText = text;
        negativeListener = listener;
    }

    public void create() { }

    public void show() { Shown = this; }

    /// <summary>Host: press the positive button (Android BUTTON_POSITIVE = -1); the dialog closes.</summary>
    public void PressPositive() { Press(positiveListener, -1); }

    /// <summary>Host: press the negative button (Android BUTTON_NEGATIVE = -2); the dialog closes.</summary>
    public void PressNegative() { Press(negativeListener, -2); }

    void Press(DialogOnClickListener listener, int which)
    {
        if (Shown == this) Shown = null;
        if (listener != null) listener.onClick(null, which);
    }
}

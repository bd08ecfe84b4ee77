// Stand-in for the YiJie channel SDK's dialog button listener (an Android OnClickListener proxy),
// as Letterboxing.cs uses it: the button press calls onClickDelegate.
using UnityEngine;

public class DialogOnClickListener
{
    public delegate void OnClickDelegate(AndroidJavaObject dialog, int which);

    public OnClickDelegate onClickDelegate;

    public void onClick(AndroidJavaObject dialog, int which)
    {
        if (onClickDelegate != null) onClickDelegate(dialog, which);
    }
}

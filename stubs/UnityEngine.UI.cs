// Stand-in for Unity's UI: the slider's and button's events, drawing nothing.
using System;

namespace UnityEngine.UI;

public class UnityEvent
{
    public Action Invoke = delegate { };

    public void AddListener(Action listener)
    {
        Invoke += listener;
    }
}

public class UnityEvent<T>
{
    public Action<T> Invoke = delegate { };

    public void AddListener(Action<T> listener)
    {
        Invoke += listener;
    }
}

/// <summary>
/// Unlike Unity's, this Slider has no value; onValueChanged fires only through Invoke.
/// </summary>
public class Slider
{
    public UnityEvent<float> onValueChanged = new UnityEvent<float>();
}

public class Button
{
    public UnityEvent onClick = new UnityEvent();
}

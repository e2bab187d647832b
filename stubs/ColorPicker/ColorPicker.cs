// Stand-in for the HSV colour-picker asset's ColorPicker (on "Color container"): holds the colour and
// raises onValueChanged when it is set (listeners are wired in the scene, as in the inspector).
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color> {
}

public class ColorPicker : MonoBehaviour {
	public ColorChangedEvent onValueChanged = new ColorChangedEvent();

	Color currentColor = Color.white;

	public Color CurrentColor {
		get { return currentColor; }
		set {
			currentColor = value;
			onValueChanged.Invoke(currentColor);
		}
	}
}

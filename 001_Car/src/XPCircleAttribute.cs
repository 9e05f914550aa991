/*
 * Serializable value holding an XP amount, a sprite and a circle type. Only the type and icon are
 * serialized by Unity, so XPValue is set only through the constructor.
 */
using UnityEngine;

[System.Serializable]
public class XPCircleAttribute {
	[SerializeField]CircleType circleType;
	int XPValue;
	[SerializeField] Sprite icon;
	public XPCircleAttribute(int _XPValue, Sprite _icon, CircleType _circleType) {
		XPValue = _XPValue;
		circleType = _circleType;
		icon = _icon;
	}
	public int XPValueGetter {
		get{
			return XPValue;
		}
	}
	public CircleType CircleType {
		get {
			return circleType;
		}
	}
	public Sprite Icon {
		get{
			return icon;
		}
	}
}

/*
 * Holds two int bounds, a level and a circle type, with no behaviour.
 */
using UnityEngine;

public class FromTo {
	public int from;
	public int to;
	public int tempLevel;
	public CircleType circleType;
}

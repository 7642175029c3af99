using UnityEngine;

/// <summary>
/// This function/delegate is called every time a vpaint object gets redrawn
/// A vpaint object is the element on the canvas that is used to drive painting => position, size, collider...
/// A VPaintObject is not just limited to a brush, can be a rect or a char.
/// If this function returns the input color unchanged, the
/// vpaint object will be painted with the source color as-is
/// You can also ignore this color if you see fit.
/// </summary>
public delegate Color VPaintObjectPositionalModifier(Color color, float distance);

/*
 * Invisible Graphic used only as a raycast area. It produces an empty mesh, ignores material and
 * vertex dirtying, and records the GameObject whose Selectable it stands for.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRectRaycastTarget : Graphic
{
	public GameObject _mySelectable;

	public override void SetMaterialDirty()
	{
	}

	public override void SetVerticesDirty()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		if (_mySelectable != null)
		{
			Selectable assignedSelectable = _mySelectable.GetComponent<Selectable>();
			if (assignedSelectable == null)
			{
				_mySelectable = null;
			}
		}
		// A Selectable on this object overrides the inspector target, and an inspector target that
		// has no Selectable is cleared.
		Selectable ownSelectable = GetComponent<Selectable>();
		if (ownSelectable != null)
		{
			_mySelectable = ownSelectable.gameObject;
		}
	}

	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear();
	}
}

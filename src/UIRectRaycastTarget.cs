using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Invisible graphic that only catches raycasts; the overrides make it draw no mesh.
/// </summary>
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
		// Drops an assigned target that has no Selectable.
		if (_mySelectable != null)
		{
			Selectable component = _mySelectable.GetComponent<Selectable>();
			if (component == null)
			{
				_mySelectable = null;
			}
		}
		// A Selectable on this object always overrides the assigned target.
		Selectable component2 = GetComponent<Selectable>();
		if (component2 != null)
		{
			_mySelectable = component2.gameObject;
		}
	}

	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear();
	}
}

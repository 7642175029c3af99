/*
 * Opens or closes the PillarGPE on this object when MazeWallManager broadcasts an inner-cover
 * request whose flags share a bit with coverID. It listens only between OnEnable and OnDisable, so
 * a disabled cover ignores requests.
 */
using UnityEngine;

[RequireComponent(typeof(PillarGPE))]
public class MazeCoverHandler : MonoBehaviour
{
	PillarGPE _pillarGPE;

	public MazeWallManager.EMazeInnerCover coverID;

	void Awake()
	{
		_pillarGPE = GetComponent<PillarGPE>();
	}

	void OnEnable()
	{
		UnitySingleton<MazeWallManager>.Instance.OnRequestOpenInnerCover += OnRequestOpen;
		UnitySingleton<MazeWallManager>.Instance.OnRequestCloseInnerCover += OnRequestClose;
	}

	void OnDisable()
	{
		UnitySingleton<MazeWallManager>.Instance.OnRequestOpenInnerCover -= OnRequestOpen;
		UnitySingleton<MazeWallManager>.Instance.OnRequestCloseInnerCover -= OnRequestClose;
	}

	void OnRequestOpen(MazeWallManager.EMazeInnerCover covers)
	{
		// Any shared bit matches: with coverID set to CoverW|CoverE, a request for CoverE alone
		// opens it.
		if ((coverID & covers) != 0)
		{
			_pillarGPE.Open();
		}
	}

	void OnRequestClose(MazeWallManager.EMazeInnerCover covers)
	{
		if ((coverID & covers) != 0)
		{
			_pillarGPE.Close();
		}
	}
}

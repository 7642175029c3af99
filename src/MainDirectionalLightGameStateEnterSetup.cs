/*
 * On each game state change, finds the inspector entry for the new state and pushes that entry's
 * transform, color, intensity and shadow strength to the main directional light.
 */
using UnityEngine;

public class MainDirectionalLightGameStateEnterSetup : MonoBehaviour
{
	[System.Serializable]
	public class SetupByGameState
	{
		public GameState m_gameState;
		public Transform m_transform;
		public Color m_color;
        public float m_intensity;
        public float m_shadowStrength;
	}

	public SetupByGameState[] setupByGameState;

	void OnEnable()
	{
		GameEventManager.OnChangeGameState += OnChangeGameState;
	}

	void OnDisable()
	{
		GameEventManager.OnChangeGameState -= OnChangeGameState;
	}

	void OnChangeGameState(GameState previousGameState, GameState nextGameState)
	{
		// Skipped until a MainDirectionalLightManager has been enabled and has set Instance.
		if (MainDirectionalLightManager.Instance == null)
			return;

		// Only the first entry that matches is applied. If no entry matches, the light keeps its
		// current setup. A null m_transform leaves the position and rotation unchanged.
		for (int i = 0; i < setupByGameState.Length; i++)
		{
			if (nextGameState == setupByGameState[i].m_gameState)
			{
				MainDirectionalLightManager.Instance.SetTransform(setupByGameState[i].m_transform);
				MainDirectionalLightManager.Instance.SetColor(setupByGameState[i].m_color);
                MainDirectionalLightManager.Instance.SetIntensity(setupByGameState[i].m_intensity);
                MainDirectionalLightManager.Instance.SetShadowStrength(setupByGameState[i].m_shadowStrength);
				break;
			}
		}
	}
}

/*
 * Animates an electric-floor material in repeated blasts at random intervals. Awake and OnEnable
 * reset the mask properties and schedule Blast with Invoke. BlastCoroutine sweeps the mask end and
 * then the mask start from 0 to 1 while scrolling the offset, and its last step schedules the next
 * Blast. OnDisable cancels both the pending Invoke and any running sweep.
 */
using UnityEngine;
using System.Collections;

namespace Obvevia.VFX
{
	public class LawArenaElectricFloor : MonoBehaviour
	{
		private Renderer m_renderer;
		public float tiling = 1f;
		public float minWait = 0.2f;
		public float maxWait = 2f;
		public float fadeInDuration = 0.2f;
		public float fadeOutDuration = 1f;

		void OnDisable()
		{
			StopAllCoroutines();
			CancelInvoke("Blast");
		}

		void OnEnable()
		{
			// On the first enable, Awake has not yet set m_renderer, so scheduling is left to
			// Awake. Later re-enables restart the cycle here.
			if (m_renderer != null && !IsInvoking("Blast"))
			{
				InitMaterial();
				Invoke("Blast", Random.Range(minWait, maxWait));
			}
		}

		void Awake()
		{
			m_renderer = GetComponent<Renderer>();
			if (m_renderer == null)
			{
				// Without a Renderer the component removes itself, since every step writes
				// material properties.
				Destroy(this);
				return;
			}

			InitMaterial();
			Invoke("Blast", Random.Range(minWait, maxWait));
		}

		void InitMaterial()
		{
			m_renderer.material.SetFloat("_MaskUVstart", 0f);
			m_renderer.material.SetFloat("_MaskUVend", 0f);
			m_renderer.material.SetFloat("_uTiling", tiling);
		}

		public Coroutine Blast()
		{
			if (!gameObject.activeInHierarchy)
				return null;

			return StartCoroutine(BlastCoroutine());
		}

		public IEnumerator BlastCoroutine()
		{
			float timer = 0f;


			while (timer < 2f)
			{
				// The timer runs 0–1 over fadeInDuration, then 1–2 over fadeOutDuration, using
				// unscaled time so Time.timeScale does not affect it. With the defaults a sweep
				// takes 0.2 s plus 1 s.
				timer += Time.unscaledDeltaTime * (1f / (timer < 1f ? fadeInDuration : fadeOutDuration));

				if (timer < 1f)
				{
					m_renderer.material.SetFloat("_MaskUVend", timer);
				}
				else if (timer < 2f)
				{
					m_renderer.material.SetFloat("_MaskUVstart", timer - 1f);
				}

				m_renderer.material.SetFloat("_uOffset", -timer * 0.5f);
				yield return null;
			}

			InitMaterial();

			Invoke("Blast", Random.Range(minWait, maxWait));
		}
	}
}

/*
 * Fades a pooled decal: it stays fully opaque for OpaqueDuration seconds, then lowers its color
 * alpha and normal opacity to zero over FadeDuration, and then deactivates itself, which marks it
 * ready for the pool. Awake gives the decal its own material copy so each instance fades on its
 * own, and OnEnable restores the starting values for every reuse.
 */
using UnityEngine;

namespace Altatia.VFX
{
	[RequireComponent(typeof(Decal))]
	public class VFXFadeDecal : MonoBehaviour, IPoolable
	{
		public float OpaqueDuration;
		public float FadeDuration;

		private Decal _mDecal;
		private Decal mDecal
		{
			get
			{
				if (_mDecal == null)
					_mDecal = GetComponent<Decal>();
				return _mDecal;
			}
		}
		
		private float mOd;
		private float mFd;
		private Color mBaseColor;
		private float mBaseNormal;
		
		void Awake()
		{
			// The base values are read before the copy is made, from the shared material, and are
			// reused on each reset.
			mBaseColor = mDecal.m_Material.GetColor("_Color");
			mBaseNormal = mDecal.m_Material.GetFloat("_NormalOpacity");
			
			Material m = Material.Instantiate(mDecal.m_Material);
			mDecal.m_Material = m;
		}
		
		void OnEnable()
		{
			mOd = OpaqueDuration;
			mFd = FadeDuration;
			
			mDecal.m_Material.SetFloat("_NormalOpacity", mBaseNormal);
			mDecal.m_Material.SetColor("_Color", mBaseColor);
		}
		
		void Update()
		{
			if (mOd > 0)
			{
				mOd -= Time.deltaTime;
			}
			else if (mFd > 0)
			{
				mFd -= Time.deltaTime;
				// d goes from 1 to 0; e.g. FadeDuration 2 with 0.5 seconds left gives d 0.25, a
				// quarter of the base alpha.
				float d = Mathf.Clamp01(mFd / FadeDuration);
				Color c = mBaseColor;
				c.a = Mathf.Lerp(0, mBaseColor.a, d);
				mDecal.m_Material.SetColor("_Color", c);
				
				mDecal.m_Material.SetFloat("_NormalOpacity", Mathf.Lerp(0, mBaseNormal, d));
			}
			else
			{
				Desactivate();
			}
		}
		
		public void Desactivate()
		{
            gameObject.SetActive(false);
		}
		
		public void PoolableReset()
		{
            
			mDecal.m_Material.SetFloat("_NormalOpacity", mBaseNormal);
			mDecal.m_Material.SetColor("_Color", mBaseColor);
		}

        public void OnGameReset() {
            if (gameObject.activeSelf) {
                Desactivate();
            }
        }

        public bool readyToUse {
            get {
                return !gameObject.activeSelf;
            }
        }
	}
}

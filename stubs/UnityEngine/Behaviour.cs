// Stand-in for the Unity engine: Behaviour (a component that can be enabled; drives the Awake/OnEnable/Start/OnDisable/OnDestroy messages).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken;
		internal bool live;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (destroyed || gameObject == null || !gameObject.IsInScene || !gameObject.activeInHierarchy)
				{
					return;
				}
				if (value)
				{
					AwakeAndEnable();
				}
				else
				{
					Disable(false);
				}
			}
		}

		internal void SetEnabledSilently(bool value)
		{
			isEnabled = value;
		}

		internal void AwakeAndEnable()
		{
			if (!awoken)
			{
				awoken = true;
				Messages.Send(this, "Awake");
			}
			if (isEnabled && !live && !destroyed && gameObject.activeInHierarchy)
			{
				live = true;
				Messages.Send(this, "OnEnable");
			}
		}

		/// <summary>OnDisable if live; deactivating (object inactive or destroyed) also stops the coroutines.</summary>
		internal void Disable(bool deactivating)
		{
			if (live)
			{
				live = false;
				Messages.Send(this, "OnDisable");
			}
			if (deactivating)
			{
				EngineLoop.StopCoroutines(this, null);
			}
		}

		internal void CallOnDestroy()
		{
			if (awoken)
			{
				Messages.Send(this, "OnDestroy");
			}
			EngineLoop.StopCoroutines(this, null);
			EngineLoop.CancelInvokes(this, null);
		}
	}
}

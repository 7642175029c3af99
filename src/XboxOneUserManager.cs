/*
 * Holds the current console user and controller id, with callback fields for user and
 * device-context changes. As shown, Init schedules its own game object for destruction right after
 * base initialization.
 */
using System;

public class XboxOneUserManager : UnitySingleton<XboxOneUserManager>
{
	#region Public Variables

	public Action<Users.User> OnXboxOneUserChange;
	public Action<Users.User> OnXboxOneUserDidntChange;
	public Action<Users.User> OnXboxOneUserWasStale;
	public Action	OnXboxOneDeviceContextChange;

	public Users.User currentUser
	{
		get { return _currentUser; }
		set
		{
			// We are setting a new user
			if (_currentUser != value)
			{
				_currentUser = value;
				// A user was set
				if (_currentUser != null)
				{
					// hadUser stays true when the user is later set to null; only Reinit clears
					// it, and only if no user is set.
					hadUser = true;
				}
			}
		}
	}
	
	public ulong currentControllerId
	{
		get { return _currentControllerId; }
		set { _currentControllerId = value; }
	}

	public override void Init()
	{
		base.Init();
		Destroy(gameObject);
	}

	public void Reinit()
	{

		if(currentUser == null)
			hadUser = false;
	}

	void OnDestroy()
	{
	}

	#endregion

	#region Private Variables
	
	Users.User _currentUser;
	ulong _currentControllerId;
	bool isShowingAccountPicker;
	bool hadUser;
	bool constrained;
	
	#endregion

	#region XboxOneUserManager

	public override bool IsDontDestroyOnLoad()
	{
		return true;
	}

	#endregion
}

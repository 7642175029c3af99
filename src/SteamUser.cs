/*
 * Keeps a user profile's ID, image, friend flag, state and name behind public getters to satisfy
 * Unity's IUserProfile, and only this class and subclasses such as SteamLocalUser can set them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Steamworks;

/// <summary>
/// Steam User Class
/// Information about a user
/// </summary>
public class SteamUser : UnityEngine.SocialPlatforms.IUserProfile
{
    //-----------------------------------------------------------
    #region HIDDEN Variables

	private string _id;
	private Texture2D _image;
	private bool _isFriend;
	private UserState _state;
	private string _userName;

    #endregion
    //-----------------------------------------------------------

    //===========================================================
    #region GETTER/SETTER Methods

	public string id
	{
		get
		{
			return this._id;
		}
		// No code here fills the fields, so they keep their defaults (null, false, the zero value
		// of UserState) until a subclass sets them through these protected setters.
		protected set
		{
			this._id = value;
		}
	}
	
	public Texture2D image
	{
		get
		{
			return this._image;
		}
		protected set
		{
			this._image = value;
		}
	}
	public bool isFriend
	{
		get
		{
			return this._isFriend;
		}
		protected set
		{
			this._isFriend = value;
		}
	}
	public UserState state
	{
		get
		{
			return this._state;
		}
		protected set
		{
			this._state = value;
		}
	}
	public string userName
	{
		get
		{
			return this._userName;
		}
		protected set
		{
			this._userName = value;
		}
	}

    #endregion
    //===========================================================
}

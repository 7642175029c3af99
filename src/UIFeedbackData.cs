/*
 * Tracks UI feedback markers in two lists, new (not yet seen) and visited. A marker enters the new
 * list only if it is in neither list, moves to visited when removed, and raises an event each
 * time. Both lists serialize as string arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[Serializable]
public class UIFeedbackData : ISerializable
{
	public event Action<string> OnNewUIFeedback;
	public event Action<string> OnRemoveUIFeedback;

	private List<string> _newUIFeedbacks;
	private List<string> _visitedUIFeedbacks;

	/// <summary>
	/// The getter hands out an array copy and the setter copies the incoming array, so callers
	/// cannot change the internal lists through these arrays.
	/// </summary>
	public string[] NewUIFeedbacks
	{
		get { return _newUIFeedbacks.ToArray(); }
		set {_newUIFeedbacks = new List<string>(value);}
	}

	public string[] VisitedUIFeedbacks
	{
		get { return _visitedUIFeedbacks.ToArray(); }
		set { _visitedUIFeedbacks = new List<string>(value); }
	}

	public UIFeedbackData()
	{
		_newUIFeedbacks = new List<string>();
		_visitedUIFeedbacks = new List<string>();
	}

    /// <summary>
    /// If either key fails, both lists become empty, without the "Controls" seed used by
    /// GameDataInfo's default constructor.
    /// </summary>
    public UIFeedbackData(SerializationInfo info, StreamingContext context)
    {
        try
        {
            NewUIFeedbacks = (string[])info.GetValue("NewUIFeedbacks", typeof(string[]));
            VisitedUIFeedbacks = (string[])info.GetValue("VisitedUIFeedbacks", typeof(string[]));
        }
        catch
        {
            NewUIFeedbacks = new string[0];
            VisitedUIFeedbacks = new string[0];
        }
    }

    #region Interface Implementation

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("NewUIFeedbacks", NewUIFeedbacks, typeof(string[]));
        info.AddValue("VisitedUIFeedbacks", VisitedUIFeedbacks, typeof(string[]));
    }
    #endregion

    public void TryToAddUIFeedback(string feedback)
	{
		// A marker that has been visited can never become new again.
		if (!_newUIFeedbacks.Contains(feedback) && !_visitedUIFeedbacks.Contains(feedback))
		{
			_newUIFeedbacks.Add(feedback);
			if (OnNewUIFeedback != null)
			{
				OnNewUIFeedback(feedback);
			}
		}
	}

	public void RemoveUIFeedback(string feedback)
	{
		if (_newUIFeedbacks.Contains(feedback))
		{
			_newUIFeedbacks.Remove(feedback);
			_visitedUIFeedbacks.Add(feedback);

			if (OnRemoveUIFeedback != null)
			{
				OnRemoveUIFeedback(feedback);
			}
		}
	}

	public bool IsNewFeedback(string feedback)
	{
		// Prefix match: "Con" is true while "Controls" is still new, unlike the exact match in
		// IsUIFeedbackAlreadyAdded.
		return _newUIFeedbacks.Where(s => s.StartsWith(feedback)).Count() > 0;
	}

	public bool IsUIFeedbackAlreadyAdded(string feedback)
	{
		return _newUIFeedbacks.Contains(feedback) || _visitedUIFeedbacks.Contains(feedback);
	}
}

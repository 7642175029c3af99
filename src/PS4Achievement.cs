/*
 * Plain IAchievement holding completion, hidden flag, id, last report date and completion
 * percentage in backing fields. The properties only read and write those fields, and nothing is
 * sent to any platform.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PS4Achievement : IAchievement
{
    bool _completed;
    bool _hidden;
    string _id;
    /// <summary>
    /// Backing field of lastReportedDate.
    /// </summary>
    DateTime _lastReportedData;
    double _percentCompleted;

    public bool completed
    {
        get
        {
            return _completed;
        }

        set
        {
            _completed = value;
        }
    }

    public bool hidden
    {
        get
        {
            return _hidden;
        }

        set
        {
            _hidden = value;
        }
    }

    public string id
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;
        }
    }

    public DateTime lastReportedDate
    {
        get
        {
            return _lastReportedData;
        }

        set
        {
            _lastReportedData = value;
        }
    }

    public double percentCompleted
    {
        get
        {
            return _percentCompleted;
        }

        set
        {
            _percentCompleted = value;
        }
    }

    /// <summary>
    /// Empty body: nothing is reported and the callback is never called, so callers waiting on it
    /// get no answer.
    /// </summary>
    public void ReportProgress( Action<bool> callback ) { }
}

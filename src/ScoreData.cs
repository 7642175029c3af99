/*
 * Serializable score record made of a country code plus parallel arrays of per-entry times and hit
 * counts, filled from a collection of Statistics. Custom ISerializable code stores the three
 * fields under keys "a", "b" and "c", and the deserializing constructor falls back to empty values
 * if reading fails.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

[System.Serializable]
public class ScoreData : ISerializable
{
    public string userCountryCode;
    public float[] times;
    public int[] hits;

    public ScoreData()
    {
        userCountryCode = string.Empty;
        times = new float[0];
        hits = new int[0];
    }


    /// <summary>
    /// Deserializing constructor; its keys and types must match those written by GetObjectData.
    /// </summary>
    public ScoreData( SerializationInfo info, StreamingContext context )
    {
        try
        {
            userCountryCode = ( string ) info.GetValue( "a", typeof( string ) );
            times = ( float[] ) info.GetValue( "b", typeof( float[] ) );
            hits = ( int[] ) info.GetValue( "c", typeof( int[] ) );
        }
        catch
        {
            // Any failure resets all three fields, including those already read before the
            // exception.
            userCountryCode = string.Empty;
            times = new float[0];
            hits = new int[0];
        }
    }

    public ScoreData(Dictionary<string, Statistics>.ValueCollection valueCollection)
    {
        userCountryCode = string.Empty;

        // Entries keep the collection's enumeration order, so with three Statistics, hits[2] and
        // times[2] both come from the third one enumerated.
        int i = 0;
        hits = new int[valueCollection.Count];
        times = new float[valueCollection.Count];
        foreach( Statistics stats in valueCollection )
        {
            hits[i] = stats._hits;
            times[i] = stats._time;
            i++;
        }
    }

    public ScoreData( Dictionary<string, Statistics>.ValueCollection valueCollection, bool onlyHits )
    {
        userCountryCode = string.Empty;

        int i = 0;
        // The array that is not filled has length zero rather than null, so readers can test
        // Length.
        if( onlyHits )
        {
            hits = new int[valueCollection.Count];
            times = new float[0];

            foreach( Statistics stats in valueCollection )
            {
                hits[i] = stats._hits;
                i++;
            }
        }
        else
        {
            times = new float[valueCollection.Count];
            hits = new int[0];

            foreach( Statistics stats in valueCollection )
            {
                times[i] = stats._time;
                i++;
            }
        }
    }

    public void GetObjectData( SerializationInfo info, StreamingContext sc )
    {
        info.AddValue( "a", userCountryCode, typeof( string ) );
        info.AddValue( "b", times, typeof( float[] ) );
        info.AddValue( "c", hits, typeof( int[] ) );
    }
}

using System;

/// <summary>
/// The S, A, B and C grade thresholds of one mode and difficulty (Data/rankings). A run gets a grade
/// for each counter at or below that grade's value.
/// </summary>
[Serializable]
public class ScoreReference
{
    public Statistics _sGrade;
    public Statistics _aGrade;
    public Statistics _bGrade;
    public Statistics _cGrade;
}

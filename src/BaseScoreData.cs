/*
 * Holds one score entry (score, time, timestamp and owning profile) with XML save and load, plus
 * two comparers that order entries for ranking.
 */
using System;
using System.Collections.Generic;

internal class BaseScoreData : ITinyXmlSerialize {
    internal class ScoreComparer<T> : IComparer<T> where T : BaseScoreData
    {
        public ScoreComparer() : base() { }
        public int Compare(T x, T y)
        {
            // Negated so that higher scores sort first: for 80 and 50, Compare(80, 50) gives -1,
            // so 80 comes before 50.
            return -(x.score.CompareTo(y.score));
        }
    }

    internal class TimeComparer<T> : IComparer<T> where T : BaseScoreData
    {
        public TimeComparer() : base() { }
        public int Compare(T x, T y)
        {
            // Ascending order, so the shortest time sorts first.
            return x.timeInSeconds.CompareTo(y.timeInSeconds);
        }
    }

    internal int profileIndex;
    internal string profileName;
    internal float timeInSeconds;
    internal float score;

    internal DateTime timestamp;

    public BaseScoreData()
    {
        profileIndex = -1;
        profileName = string.Empty;
        timeInSeconds = 0;
        score = 0;
        timestamp = DateTime.Now;
    }

    /// <summary>
    /// Only time, score and timestamp are written; after loading, profileIndex and profileName are
    /// set again by ScoreWrapper.Add.
    /// </summary>
    public virtual void Save(TinyXmlWriter writer)
    {
        writer.WriteValue("time_in_seconds", timeInSeconds);
        writer.WriteValue("score", score);
        writer.WriteValue("timestamp", timestamp);
    }

    public virtual void Load(TinyXmlReader reader)
    {
        reader.TryParseFloat("time_in_seconds", out timeInSeconds);
        reader.TryParseFloat("score", out score);
        reader.TryParseDateTime("timestamp", out timestamp);
    }

    public override string ToString()
    {
        return string.Format("[BaseScoreData] ; score : " + score + " ; time : " + timeInSeconds + " ; profile : " + profileIndex);
    }
}

/*
 * Holds the days, hours, minutes and seconds of one timer interval, with ten seconds as the
 * default.
 */
using System;
using UnityEngine;

namespace BrivaVia {
[Serializable]
public class TimerSpan
{
    public int days = 0;
    public int hours = 0;
    public int minutes = 0;
    public int seconds = 10;
}

}

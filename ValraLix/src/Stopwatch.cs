/*
 * Records wall-clock timestamps. Construction stores the first one, each NewLap call appends
 * another, and PrintTimes writes the milliseconds between consecutive timestamps under a header
 * that carries the name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace ValraLix
{
    public class Stopwatch
    {
        public string Name { get; private set; }

        public Stopwatch(string name)
        {
            Name = name;
            Restart();
        }

        public Stopwatch() : this("")
        {
        }

        List<DateTime> laps = new List<DateTime>();
        private void Restart()
        {
            laps = new List<DateTime>();
            NewLap();
        }

        public void NewLap()
        {
            laps.Add(DateTime.Now);
        }
        public string PrintTimes()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("------------ " + Name + " ----------------");

            // Starts at 1 so each line is the gap from the previous timestamp; with no NewLap call
            // after construction only the header is printed.
            for (int i = 1; i < laps.Count; i++)
            {
                var lap = laps[i] - laps[i - 1];
                sb.AppendLine(string.Format("{0}.) {1} ms", i, lap.TotalMilliseconds));
            }

            return sb.ToString();
        }
    }
}

namespace SDWorkFrame
{
    public class TimerPresetConfig
    {
        public string Label { get; set; }
        /// <summary>
        /// Length of the preset in seconds.
        /// </summary>
        public int TotalSecs { get; set; }

        public TimerPresetConfig(string label, int secs)
        {
            Label = label;
            TotalSecs = secs;
        }

        /// <summary>
        /// Display text shows the label, then the time as minutes:seconds in parentheses, e.g.
        /// "2:30  (2:30)" for 150 s.
        /// </summary>
        public override string ToString() => $"{Label}  ({TotalSecs / 60}:{TotalSecs % 60:00})";
    }
}

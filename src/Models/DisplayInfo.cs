/*
 * Carries a snapshot of monitor state as plain settable properties, covering counts, primary
 * resolution, per-monitor entries, issue text and power flags. Nothing here computes or
 * cross-checks these values against each other.
 */
using System.Collections.Generic;

namespace VelreRia.Models
{
    public class DisplayInfo
    {
        public int MonitorCount { get; set; }
        public string PrimaryResolution { get; set; } = string.Empty;
        public bool HasActiveDisplay { get; set; }
        public bool HasDisplayFailures { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can enumerate or add to them without
        /// a null check unless they are replaced.
        /// </summary>
        public List<MonitorInfo> Monitors { get; set; } = new List<MonitorInfo>();
        public List<string> DisplayIssues { get; set; } = new List<string>();
        
        // Monitor power state properties
        public bool IsAnyDisplayPoweredOff { get; set; }
        public bool IsAnyDisplayDark { get; set; }
        public int PoweredOnMonitorCount { get; set; }
        public int DarkMonitorCount { get; set; }
    }
}

using System.ComponentModel;

namespace VelreRia.Models;

/// <summary>
/// One media entry of playlist.wpl as the playlist editor shows it.
/// </summary>
public class PlaylistItem : INotifyPropertyChanged
{
    private bool _isSelected;

    public string FullPath { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public bool IsProgrammatic { get; set; }
    public string? ProgrammaticCode { get; set; }
    public int DisplayDuration { get; set; }
    public TimeSpan Duration { get; set; }
    public bool HasDateTimeScheduling { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public TimeSpan? FromTime { get; set; }
    public TimeSpan? ToTime { get; set; }
    public bool IsVideo { get; set; }
    public bool IsImage { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Notifies only on a real change, so setting the same value again raises nothing.
            if (_isSelected != value)
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }

    /// <summary>
    /// Only IsSelected raises this, so a binding to any other property does not see later changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
}

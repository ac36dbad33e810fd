/*
 * Creates a secondary window for a MediaPlayer, tracks whether it is open, and closes it.
 */
using VelreRia.UserControls;

namespace VelreRia.Contracts.Services;

public interface ISecondaryWindowService
{
    Task<bool> CreateSecondaryWindowAsync(MediaPlayer mediaPlayer);
    void CloseSecondaryWindow();
    bool IsSecondaryWindowOpen { get; }
    void UpdateMirror();
}

using VelreRia.Contracts.Services;
using VelreRia.UserControls;

namespace VelreRia.Services;

public class SecondaryWindowService : ISecondaryWindowService
{
    public bool IsSecondaryWindowOpen { get; private set; }
    public Task<bool> CreateSecondaryWindowAsync(MediaPlayer mediaPlayer) => Task.FromResult(false);
    public void CloseSecondaryWindow() { }
    public void UpdateMirror() { }
}

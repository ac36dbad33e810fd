/*
 * Exposes the desktop section of the kiosk settings for binding. Settings stays null until
 * InitializeAsync fetches it from the kiosk service.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using System.Threading.Tasks;

namespace VelreRia.ViewModels
{
    public partial class KioskDesktopViewModel : ObservableRecipient
    {
        private readonly IKioskService _kioskService;

        [ObservableProperty]
        private DesktopSettings? _settings;

        public KioskDesktopViewModel(IKioskService kioskService)
        {
            _kioskService = kioskService;
        }

        public async Task InitializeAsync()
        {
            var kioskSettings = await _kioskService.GetKioskSettingsAsync();
            Settings = kioskSettings.Desktop;
        }
    }
}

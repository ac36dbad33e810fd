/*
 * View-model hooks called on arrival, with a navigation parameter, and on departure.
 */
namespace VelreRia.Contracts.ViewModels;

public interface INavigationAware
{
    void OnNavigatedTo(object parameter);

    void OnNavigatedFrom();
}

/*
 * Resolves a string key to the page Type it stands for.
 */
namespace VelreRia.Contracts.Services;

public interface IPageService
{
    Type GetPageType(string key);
}

namespace VelreRia.Contracts.Services;

public interface IActivationService
{
    /// <summary>
    /// Takes the launch arguments as object, just as IActivationHandler receives them.
    /// </summary>
    Task ActivateAsync(object activationArgs);
}

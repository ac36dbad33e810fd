using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Uno.Foundation.Extensibility;
using Uno.UI.Adapter.Microsoft.Extensions.Logging;
using Uno.UI.Hosting;

namespace VelreRia;

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        // App.MainWindow is made by App's static initializer, which App() reaches before the X11
        // host can show a window. It runs here, before the host registers its extensions, so the
        // window is made the way Uno allows before the application starts.
        RuntimeHelpers.RunClassConstructor(typeof(App).TypeHandle);

        var host = UnoPlatformHostBuilder.Create()
            .App(() => new App())
            .UseX11()
            .Build();

        // Making that window asked Uno for its native window factory before the X11 host
        // registered one; ask again now that it is registered.
        var factoryType = typeof(Window).Assembly.GetType("Uno.UI.Xaml.Controls.NativeWindowFactory")!;
        var extensionType = typeof(Window).Assembly.GetType("Uno.UI.Xaml.Controls.INativeWindowFactoryExtension")!;
        var createInstance = typeof(ApiExtensibility).GetMethod(nameof(ApiExtensibility.CreateInstance))!.MakeGenericMethod(extensionType);
        var lazyType = typeof(Lazy<>).MakeGenericType(extensionType);
        var factory = typeof(Program).GetMethod(nameof(CreateExtension), BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(extensionType)
            .Invoke(null, new object[] { createInstance, factoryType });
        factoryType.GetField("_nativeWindowFactory", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, Activator.CreateInstance(lazyType, factory));

        // Uno's dispatcher catches an exception that escapes a UI-thread callback (such as
        // OnLaunched's rethrow) and only logs it; WinUI raises Application.UnhandledException.
        Uno.Extensions.LogExtensionPoint.AmbientLoggerFactory = LoggerFactory.Create(b => b.AddProvider(new DispatcherExceptionForwarder()));
        LoggingAdapter.Initialize();

        host.Run();
    }

    /// <summary>Hands the dispatcher's unhandled exceptions to Application.UnhandledException.</summary>
    private sealed class DispatcherExceptionForwarder : ILoggerProvider, ILogger
    {
        public ILogger CreateLogger(string categoryName) => this;

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Error;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            if (exception != null && formatter(state, exception) == "NativeDispatcher unhandled exception")
            {
                typeof(Application).GetMethod("RaiseRecoverableUnhandledException", BindingFlags.NonPublic | BindingFlags.Instance)!
                    .Invoke(Application.Current, new object[] { exception });
            }
        }

        public void Dispose()
        {
        }
    }

    private static Func<T?> CreateExtension<T>(MethodInfo createInstance, Type owner)
        where T : class => () =>
        {
            var arguments = new object?[] { owner, null };
            return (bool)createInstance.Invoke(null, arguments)! ? (T?)arguments[1] : null;
        };
}

/*
 * Exposes the running application's service provider statically, so code can resolve registered
 * services without constructor injection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace FendeTia.Services;

public static class ServiceHelper
{
    public static TService? GetService<TService>(){return Current.GetService<TService>();}
    public static IServiceProvider Current => IPlatformApplication.Current!.Services;
}

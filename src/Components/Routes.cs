/*
 * Sets up routing for the app: the Router finds routable components in the assembly that holds
 * MauiProgram and renders each match through RouteView, with MainLayout as the default layout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using FendeTia.Components.Layout;

namespace FendeTia.Components;

public class Routes : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Router>(0);
        builder.AddComponentParameter(1, nameof(Router.AppAssembly), typeof(MauiProgram).Assembly);
        builder.AddComponentParameter(2, nameof(Router.Found), (RenderFragment<RouteData>)(routeData => content =>
        {
            content.OpenComponent<RouteView>(3);
            content.AddComponentParameter(4, nameof(RouteView.RouteData), routeData);
            content.AddComponentParameter(5, nameof(RouteView.DefaultLayout), typeof(MainLayout));
            content.CloseComponent();
            content.OpenComponent<FocusOnNavigate>(6);
            content.AddComponentParameter(7, nameof(FocusOnNavigate.RouteData), routeData);
            // After each navigation, focus moves to the first h1 element on the new page.
            content.AddComponentParameter(8, nameof(FocusOnNavigate.Selector), "h1");
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

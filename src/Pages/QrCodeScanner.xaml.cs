/*
 * Shows a live camera view for barcode scanning, overlaid with a pulsing red guide line and two
 * instruction banners. The constructor creates the camera view, hooks its detection event, builds
 * the layout and then starts the line animation. On a non-empty detection the page passes the raw
 * value to the product service, refreshes the item total and pops itself off the navigation stack.
 * The shared DataContext.IsBarcodeAlreadyScanned flag lets only one code through per visit;
 * OnAppearing clears it and turns the camera on, and OnDisappearing turns the camera off.
 */
using BarcodeScanning;
using FendeTia.Data;
using FendeTia.Services.Contracts;

namespace FendeTia.Pages;

public partial class QrCodeScanner : ContentPage
{
    readonly IProductService _productService;
    readonly CameraView _scanner;
    /// <summary>
    /// Created in BuildLayout, which the constructor runs before starting the animation that fades
    /// this line.
    /// </summary>
    private Microsoft.Maui.Controls.Shapes.Line redLine;

    public QrCodeScanner(IProductService productService)
    {
        InitializeComponent();
        _productService = productService;

        try
        {
            _scanner = new CameraView
            {
                VibrationOnDetected = true,
                CaptureNextFrame = true,
                CaptureQuality = CaptureQuality.Medium,
                TapToFocusEnabled = true,
                BarcodeSymbologies = BarcodeFormats.All,
                TorchOn = true
            };

            _scanner.OnDetectionFinished += BarcodesDetected;
            BuildLayout();
            // The animation loop never ends, so its task is discarded rather than awaited.
            _ = Task.Run(async () => await StartRedLineAnimation());
        }
        catch (Exception ex) {_ = Application.Current!.Windows[0].Page!.DisplayAlert("Error ", ex.Message, "ok");}
    }

    private void BuildLayout()
    {
        //Build the scanner layout:
        Grid layout = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = new GridLength(3, GridUnitType.Star) },
                new RowDefinition { Height = GridLength.Star }
            }
        };

        layout.Add(_scanner);
        Grid.SetRowSpan(_scanner, 3);

        //Add the red line:
        redLine = new Microsoft.Maui.Controls.Shapes.Line
        {
            Stroke = Colors.Red,
            X1 = 0,
            X2 = 300,
            StrokeLineCap = Microsoft.Maui.Controls.Shapes.PenLineCap.Round,
            StrokeThickness = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        // Added after the camera, so the line draws on top of it.
        layout.Add(redLine);
        Grid.SetRowSpan(redLine, 3);

        //Top overlay
        var topOverlay = new Grid
        {
            BackgroundColor = Color.FromArgb("#7F000000"),
            Padding = 10,
            Children =
            {
                new Label
                {
                    Text = "Hold the device back about 3 to 6 inches from the barcode. Try to avoid shadows and glare. Avoid objects and light in the background.",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Colors.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 14
                }
            }
        };
        // The top banner sits in row 0 and the bottom banner in row 2, leaving the middle row
        // clear over the camera.
        layout.Add(topOverlay, 0, 0);

        var bottomOverlay = new Grid
        {
            BackgroundColor = Color.FromArgb("#7F000000"),
            Padding = 10,
            VerticalOptions = LayoutOptions.End,
            Children =
            {
                new Label
                {
                    Text = "Place a barcode in the camera viewfinder. Barcode will scan automatically. Tap the screen to focus if needed.",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Colors.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 14
                }
            }
        };
        layout.Add(bottomOverlay, 0, 2);

        //Set the final content:
        Content = layout;
    }

    private async Task StartRedLineAnimation()
    {
        // Each cycle lasts one second: 500 ms down to 10% opacity, then 500 ms back to full.
        while(true)
        {
            // Animate opacity up and down continuously
            await redLine.FadeTo(0.1, 500); // Fade out
            await redLine.FadeTo(1.0, 500); // Fade in
        }
    }

    async void BarcodesDetected(object? sender, OnDetectionFinishedEventArg e)
    {
        // The flag is set before the hop to the main thread, so frames detected in the meantime
        // are dropped.
        if(e.BarcodeResults.Count > 0 && !DataContext.IsBarcodeAlreadyScanned)
        {
            try
            {
                DataContext.IsBarcodeAlreadyScanned= true;

                //The main thread is required; awaiting it brings its failures to the catch below:
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    //Get the code found:
                    var barcodeResult = e.BarcodeResults.First();

                    //the empty check probably is not required but laving to be safe of multiple scans:
                    // An empty read lets the next detection through, as the page stays open.
                    if(string.IsNullOrEmpty(barcodeResult.RawValue?.Trim())) { DataContext.IsBarcodeAlreadyScanned = false; return; }
                    // The code is added, totals are refreshed and only then does the page close;
                    // the flag stays set, so no further detection is handled until the page
                    // appears again.
                    await _productService.AddCodeAsync(barcodeResult.RawValue);
                    _productService.RefreshTotalItems();

                    await Navigation.PopAsync();
                });
            }
            catch (Exception e2) {await Application.Current!.Windows[0].Page!.DisplayAlert("Error ", e2.Message, "ok");}
        }
    }

    protected override async void OnAppearing()
    {
        try
        {
            base.OnAppearing();

            //update the static string ensures that we do not "double read" any barcode:
            DataContext.IsBarcodeAlreadyScanned= false;
            // The camera runs only while the page is visible; OnDisappearing switches it off.
            _scanner.CameraEnabled = true;
        }
        catch (Exception ex) {await Application.Current!.Windows[0].Page!.DisplayAlert("Error ", ex.Message, "ok");}
    }

    protected override async void OnDisappearing()
    {
        try
        {
            base.OnDisappearing();
            _scanner.CameraEnabled = false;
        }
        catch (Exception ex) {await Application.Current!.Windows[0].Page!.DisplayAlert("Error ", ex.Message, "ok");}
    }
}

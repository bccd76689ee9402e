/*
 * Holds one scan entry: each field becomes a change-notifying property, and any change to the
 * quantity asks the product service to update its quantities on the main thread.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.ApplicationModel;
using FendeTia.Services;
using FendeTia.Services.Contracts;

namespace FendeTia.Data.Entities;

public partial class CountDetail(string code, int quantity, string description, string subBatchTag, string price, DateTime date ) : ObservableObject
{
    [ObservableProperty] private string _code = code;
    [ObservableProperty] private int _quantity = quantity;
    [ObservableProperty] private string _description = description;
    [ObservableProperty] private string _subBatchTag = subBatchTag;
    [ObservableProperty] private string _price = price;
    [ObservableProperty] private bool _isEditing;
    [ObservableProperty] private DateTime _date = date;

    /// <summary>
    /// The toolkit calls this after Quantity takes a new value, and the update is queued onto the
    /// main thread instead of running inside the setter.
    /// </summary>
    partial void OnQuantityChanged(int value)
    {
        Task.Run(() => MainThread.BeginInvokeOnMainThread(() =>
        {
            ServiceHelper.GetService<IProductService>().UpdateQuantities();
        }));
    }
}

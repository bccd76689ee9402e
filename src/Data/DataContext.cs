/*
 * Holds app-wide lookup tables and scan state in static properties. The search and scanner code
 * read and write these directly, so every page and service shares one copy for the life of the
 * process.
 */
using System;
using System.Text.Json;
using System.Collections;
using FendeTia.Data.Entities;

namespace FendeTia.Data;

public class DataContext
{
    public static string BatchTag { get; internal set; } = string.Empty;
    public static string SnapQtyFilePath { get; set; } = string.Empty;
    public static string SkuListFilePath { get; set; } = string.Empty;
    public static string ScanFilePath { get; set; } = string.Empty;
    public static string ProductShortName { get; set; } = "CaldeLia";
    /// <summary>
    /// When true, SearchSkuList hands every lookup to SearchSkuListAmber, which reads
    /// dash-separated dimension values.
    /// </summary>
    public static bool IsAmber { get; set; } = false;
    public static string QuickEditUrl { get; set; } = string.Empty;
    /// <summary>
    /// QrCodeScanner sets this on the first usable detection and clears it in OnAppearing.
    /// </summary>
    public static bool IsBarcodeAlreadyScanned { get; internal set; }

    /// <summary>
    /// Maps a SKU to a string array; SearchMethods reads [1] as description, [2] as price and [3],
    /// or [7] in Amber mode, as package quantity.
    /// </summary>
    public static Hashtable HtSkus { get; set; } = new Hashtable();
    /// <summary>
    /// Maps a UPC string to a SKU that must be a key of HtSkus.
    /// </summary>
    public static Hashtable HtUpcs { get; set; } = new Hashtable();
    /// <summary>
    /// Snapshot quantities as strings, keyed by full scanned code or by SKU depending on the lookup
    /// path.
    /// </summary>
    public static Hashtable HtQtys { get; set; } = new Hashtable();
    /// <summary>
    /// Entries are string arrays whose [0] is a dimension type and [1] an allowed value for it.
    /// </summary>
    public static ArrayList DimensionList { get; set; } = new ArrayList();

    public static bool IsAddListFlag { get; set; } = false;
    public static bool WritingInventText { get; set; } = false;
    public static Queue CountingQueue { get; set; } = new Queue();

    public static List<CountDetail> CountDetails { get; set; } = new List<CountDetail>();
    public static int SelectedCountIndex { get; set; } = -1;
    public static DateTime SkuListFileDate { get; set; } = DateTime.Now;

}

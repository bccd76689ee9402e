/*
 * Resolves a scanned or typed code to a description, price and package quantity from the
 * DataContext tables, returning true on a match and filling the ref outputs. SearchSkuList tries a
 * direct SKU key, a UPC key and a UPC-E code expanded to UPC-A. It then tries either a
 * random-weight item code or a UPC/EAN stripped of leading zeros and last digit, recursing on each
 * shorter candidate. With IsAmber set it delegates to SearchSkuListAmber, which splits
 * dash-separated dimensions, checks each against DimensionList and appends a snapshot quantity
 * from HtQtys to the description.
 */
using System;
using System.Collections.Generic;
using FendeTia.Data;
using FendeTia.Data.Entities;
using FendeTia.Data.Extensions;

namespace FendeTia.Services;

public static class SearchMethods
{
    public static bool SearchSkuList(string code, ref string descp, ref string price, ref decimal packageQty, ref string partialUPC)
    {
        if (DataContext.IsAmber) { return SearchSkuListAmber(code, ref descp, ref price, ref packageQty, ref partialUPC); }

        code = code.TrimEnd();
        // Reset before any return, so a miss leaves packageQty at 1.
        packageQty = 1;
        if (code == "") { return false; }

        //Handle no preloaded SKU list
        if (DataContext.HtSkus.Count == 0) { descp = "N/A, No Preloaded Sku List!"; price = "0"; return true; }

        //Direct match:
        if (DataContext.HtSkus.ContainsKey(code))
        {
            string[] ar = (string[])DataContext.HtSkus[code];
            descp = ar[1];
            price = ar[2];
            packageQty = Convert.ToDecimal(ar[3]);
            return true;
        }

        //check the UPC list:
        if (DataContext.HtUpcs.ContainsKey(code))
        {
            // A UPC entry only yields a SKU; that SKU's HtSkus row supplies the fields.
            string sku = (string)DataContext.HtUpcs[code];
            string[] ar = (string[])DataContext.HtSkus[sku];
            descp = ar[1];
            price = ar[2];
            packageQty = Convert.ToDecimal(ar[3]);
            return true;
        }

        //try the UPCE code:
        if (code.IsUpce())
        {
            // The six middle digits expand to UPC-A, and a computed check digit completes the key
            // that both the check and the fetch use.
            var upca = code.Substring(1, 6).UpceToUpca();
            upca += upca.GetUpcCheckDigit();
            if (DataContext.HtUpcs.ContainsKey(upca))
            {
                string sku = (string)DataContext.HtUpcs[upca];
                string[] ar = (string[])DataContext.HtSkus[sku];
                descp = ar[1];
                price = ar[2];
                packageQty = Convert.ToDecimal(ar[3]);
                return true;
            }
        }

        //check if it might be random weight UPCA:
        if ((code.StartsWith("2") && code.IsUpca()) || ((code.StartsWith("02") || code.StartsWith("2")) && code.IsEan13()))
        {
            if (code.IsUpca()) { code = "0" + code; }
            if (SearchSkuList(code.Substring(2, 5), ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }
            if (SearchSkuList(code.Substring(2, 4), ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }
        }
        else if (code.IsUpca() || code.IsEan13())
        {
            // partialUPC serves both as the candidate being searched and as an output. It is
            // passed by ref into each recursive call, so its value afterwards depends on that
            // call.
            partialUPC = code;
            if (partialUPC.StartsWith("0"))
            {
                // For example, "0012345678905" is next searched as "012345678905".
                partialUPC = partialUPC.Substring(1);
                if (SearchSkuList(partialUPC, ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }
            }
            if (partialUPC.StartsWith("0"))
            {
                partialUPC = partialUPC.Substring(1);
                if (SearchSkuList(partialUPC, ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }
            }
            partialUPC = code;
            // Drops the final digit, the check-digit position, before the leading-zero trimming is
            // repeated.
            partialUPC = partialUPC.Substring(0, partialUPC.Length - 1);
            if (SearchSkuList(partialUPC, ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }

            if (partialUPC.StartsWith("0"))
            {
                partialUPC = partialUPC.Substring(1);
                if (SearchSkuList(partialUPC, ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }
            }
            if (partialUPC.StartsWith("0"))
            {
                partialUPC = partialUPC.Substring(1);
                if (SearchSkuList(partialUPC, ref descp, ref price, ref packageQty, ref partialUPC) == true) { return true; }
            }
            // Cleared only when no candidate matched; on a hit it keeps the candidate that
            // matched.
            partialUPC = "";
        }

        return false;
    }

    public static bool SearchSkuListAmber(string code, ref string descp, ref string price, ref decimal packageQty, ref string partialUPC)
    {
        code = code.TrimEnd();
        packageQty = 1;

        //Split the sku with the dimentions, the dimensions seperated by '-':
        char[] delimiterChars = { '-' };
        string[] words;

        //add bogus strings so array won't throw an exception on .net 7+ apps when clicking on fields or dims;
        //Buggy! - so added the bogus strings "----" to avoid any out of bounds exceptions, still works.... :P;
        words = (code + "----").Split(delimiterChars);
        bool isFound = false;

        //Get the sku and if not sku just return;
        var sku = words[0];
        // An empty SKU part, such as a code starting with "-", is a miss.
        if (sku == "") { return false; }

        //Handle no preloaded SKU list
        if (DataContext.HtSkus.Count == 0) { descp = "N/A, No Preloaded Sku List!"; price = "0"; return true; }

        //Direct match:
        if (DataContext.HtSkus.ContainsKey(sku))
        {
            // Amber rows hold [1] description, [2] price, [3]-[6] dimension types for the four
            // dash fields ("0" meaning none) and [7] package quantity.
            string[] ar = (string[])DataContext.HtSkus[sku];
            descp = ar[1];
            price = ar[2];
            packageQty = Convert.ToDecimal(ar[7]);

            var dim = ar[3];
            var qty = "";
            // Here the snapshot quantity is keyed by the full code including its dimension fields;
            // a missing entry shows as 0.
            if(DataContext.HtQtys.ContainsKey(code))
            {
                qty = (string)DataContext.HtQtys[code];
                descp = descp + " Snapshot Qty: " + qty;
            }
            else
            {
                descp = descp + " Snapshot Qty: 0";
            }

            //For each dimension type 0= no dimension, rct Dimension, binloc Dimension, field Dimension, grid Dimension
            if (dim != "0")
            {
                isFound = false;
                for (int y = 0; y < DataContext.DimensionList.Count; y++)
                {
                    if (((string[])DataContext.DimensionList[y])[0] == dim && ((string[])DataContext.DimensionList[y])[1] == words[1]) { isFound = true; break; }
                }
                if (isFound == false) { return false; }
            }
            dim = ar[4];
            if (dim != "0")
            {
                isFound = false;
                for (int y = 0; y < DataContext.DimensionList.Count; y++)
                {
                    if (((string[])DataContext.DimensionList[y])[0] == dim && ((string[])DataContext.DimensionList[y])[1] == words[2]) { isFound = true; break; }
                }
                if (isFound == false) { return false; }
            }
            dim = ar[5];
            if (dim != "0")
            {
                isFound = false;
                for (int y = 0; y < DataContext.DimensionList.Count; y++)
                {
                    if (((string[])DataContext.DimensionList[y])[0] == dim && ((string[])DataContext.DimensionList[y])[1] == words[3]) { isFound = true; break; }
                }
                if (isFound == false) { return false; }
            }
            dim = ar[6];
            if (dim != "0")
            {
                isFound = false;
                for (int y = 0; y < DataContext.DimensionList.Count; y++)
                {
                    if (((string[])DataContext.DimensionList[y])[0] == dim && ((string[])DataContext.DimensionList[y])[1] == words[4]) { isFound = true; break; }
                }
                if (isFound == false) { return false; }
            }

            return true;
        }

        //check the UPC list: Make sure there is no extra "-" appended, if so, find it
        if (DataContext.HtUpcs.ContainsKey(code))
        {
            sku = (string)DataContext.HtUpcs[code];
            string[] ar = (string[])DataContext.HtSkus[sku];
            descp = ar[1];
            price = ar[2];
            packageQty = Convert.ToDecimal(ar[7]);
            if (DataContext.HtQtys.ContainsKey(code))
            {
                var qty = (string)DataContext.HtQtys[code];
                descp = descp + " Snapshot Qty: " + qty;
            }
            else
            {
                descp = descp + " Snapshot Qty: 0";
            }
            return true;
        }

        //try the UPCE code:
        if (code.IsUpce())
        {
            var upca = code.Substring(1, 6).UpceToUpca();
            upca += upca.GetUpcCheckDigit();
            if (DataContext.HtUpcs.ContainsKey(upca))
            {
                sku = (string)DataContext.HtUpcs[upca];
                string[] ar = (string[])DataContext.HtSkus[sku];
                descp = ar[1];
                price = ar[2];
                packageQty = Convert.ToDecimal(ar[7]);

                // This branch looks up the snapshot quantity by SKU, unlike the direct-match
                // branch.
                if (DataContext.HtQtys.ContainsKey(sku))
                {
                    var qty = (string)DataContext.HtQtys[sku];
                    descp = descp + " Snapshot Qty: " + qty;
                }
                else
                {
                    descp = descp + " Snapshot Qty: 0";
                }
                return true;
            }
        }

        //check if it might be random weight UPCA:
        if ((code.StartsWith("2") && code.IsUpca()) || (code.StartsWith("02") && code.IsEan13()))
        {
            // A UPC-A starting with 2 keeps the five digits after that 2, so "212345012345" gives
            // "12345". An EAN-13 starting with 02 keeps the four digits after "02".
            if (code.StartsWith("2")) { code = code.Substring(1, 5); }
            else { code = code.Substring(2, 4); }

            // SearchSkuList checks IsAmber first, so this call re-enters SearchSkuListAmber with
            // the short item code.
            var ret = SearchSkuList(code, ref descp, ref price, ref packageQty, ref partialUPC);

            if(DataContext.HtQtys.ContainsKey(code))
            {
                var qty = (string)DataContext.HtQtys[code];
                descp = descp + " Snapshot Qty: " + qty;
            }
            else
            {
                descp = descp + " Snapshot Qty: 0";
            }
            return ret;
        }

        return false;
    }
}

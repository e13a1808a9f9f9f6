/*
 * Holds one store product's SKU, price, text and currency, all as strings.
 */
using UnityEngine;


public class GoogleProductTemplate
{
    public string SKU;
    public string price;
    public string title;
    public string description;
    public string priceAmountMicros;
    public string priceCurrencyCode;
}

/*
 * Calls two cached methods and prints each result beside how many times its body actually ran.
 */
#:project CacheAspect/CacheAspect.csproj
using System;
using CacheAspect.Attributes;
using CacheAspect.Attributes.Cache;

var shop = new Shop();
foreach (var item in new[] { "tea", "tea", "cake" })
    Console.WriteLine($"Price({item}) = {shop.Price(item)}, body ran {shop.PriceRuns} times");
foreach (var page in new[] { 1, 2 })
    Console.WriteLine($"Menu({page}) = {shop.Menu(page)}, body ran {shop.MenuRuns} times");

class Shop
{
    public int PriceRuns;
    public int MenuRuns;

    /// <summary>
    /// The key is "Price_" plus the item, so the second "tea" returns the stored 4.5 and PriceRuns
    /// stays 1.
    /// </summary>
    [Cacheable("Price")]
    public decimal Price(string item)
    {
        this.PriceRuns++;
        return item.Length * 1.5m;
    }

    /// <summary>
    /// Every page shares the key "Menu", so Menu(2) returns the page 1 text and MenuRuns stays 1.
    /// </summary>
    [Cacheable("Menu", CacheSettings.IgnoreParameters)]
    public string Menu(int page)
    {
        this.MenuRuns++;
        return "tea, cake (page " + page + ")";
    }
}

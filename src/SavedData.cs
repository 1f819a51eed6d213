using System;

/// <summary>
/// The OWDataStorage wallet; language is a code such as "es".
/// </summary>
[Serializable]
public class SavedData
{
    public string language;
    public int hardCurrency;
    public int softCurrency;
    public int energy;
}

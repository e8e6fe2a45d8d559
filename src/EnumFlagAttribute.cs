using UnityEngine;

/// <summary>
/// The inspector label of a flags enum field.
/// </summary>
public class EnumFlagAttribute : PropertyAttribute
{
    public string name;

    public EnumFlagAttribute(string name)
    {
        this.name = name;
    }
}

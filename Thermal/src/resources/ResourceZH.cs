namespace Thermal.resources
{
    /// <summary>
    /// Marks the message table Thermal.resources.ResourceZH (ResourceZH.resx) that MainFormAT
    /// reads through a ResourceManager when this language is chosen.
    /// </summary>
    internal class ResourceZH
    {
    }
}

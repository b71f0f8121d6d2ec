namespace Thermal.resources
{
    /// <summary>
    /// Marks the message table Thermal.resources.ResourceEN (ResourceEN.resx) that MainFormAT
    /// reads through a ResourceManager when this language is chosen.
    /// </summary>
    internal class ResourceEN
    {
    }
}

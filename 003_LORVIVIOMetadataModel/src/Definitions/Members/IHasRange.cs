namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Marks a numeric member that carries a minimum, a maximum and a step.
    /// </summary>
    public interface IHasRange
    {
    } // IHasRange
} // LORVIVIO.Metadata.Model.Definitions.Members

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Methods a conversion may use in its calculation. The converters of the model use none, so they are passed null.
    /// </summary>
    public class Methods
    {
    } // Methods
} // LORVIVIO.Metadata.Model.Converters

namespace ZALROVO.Models
{
    /// <summary>
    /// One object a CSV line, as CsvHandler writes and reads them.
    /// </summary>
    public interface ICsvSerializable
    {
        string ToCsvLine();

        ICsvSerializable FromCsvLine(string line);
    }
}

// Adapter for the old ExcelDataReader 2.x API (namespace Excel) that the game's table readers call,
// handing on to the served ExcelDataReader 3.6.0. AsDataSet gives one DataTable per sheet, named
// after the sheet, with every row (the header rows too) and one column per cell; Dispose as the old reader's.
using System.Data;
using System.IO;

namespace Excel
{
    public interface IExcelDataReader : System.IDisposable
    {
        DataSet AsDataSet();
    }

    public static class ExcelReaderFactory
    {
        class openXmlReader : IExcelDataReader
        {
            public ExcelDataReader.IExcelDataReader reader;

            public DataSet AsDataSet()
            {
                DataSet set = new DataSet();
                do
                {
                    DataTable table = new DataTable(reader.Name);
                    while (reader.Read())
                    {
                        while (table.Columns.Count < reader.FieldCount) table.Columns.Add();
                        DataRow row = table.NewRow();
                        for (int i = 0; i < reader.FieldCount; i++) row[i] = reader.GetValue(i) ?? System.DBNull.Value;
                        table.Rows.Add(row);
                    }
                    set.Tables.Add(table);
                } while (reader.NextResult());
                return set;
            }

            public void Dispose() { reader.Dispose(); }
        }

        public static IExcelDataReader CreateOpenXmlReader(Stream fileStream)
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            return new openXmlReader { reader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream) };
        }
    }
}

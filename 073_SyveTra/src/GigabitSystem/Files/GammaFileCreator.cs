using System.IO;

namespace SyveTra.GigabitSystem.Files
{
    /// <summary>Writes a gamma table file that the panels then send to the cards (TGProtocolParser.Set…GammaTable).</summary>
    public static class GammaFileCreator
    {
        /// <summary>Writes the table's bytes to fileName, replacing the file when isCreateNew, else appending.</summary>
        public static void WriteGammaTable(string fileName, byte[] table, bool isCreateNew)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (FileStream stream = new FileStream(fileName, isCreateNew ? FileMode.Create : FileMode.Append))
            {
                stream.Write(table, 0, table.Length);
            }
        }
    }
}

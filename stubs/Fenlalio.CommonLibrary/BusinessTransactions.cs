// Stand-in for Fenlalio.CommonLibrary.BusinessTransactions: the AlneDex servers that hold the
// business objects can't be had here, so each object type is kept in a file under the temp folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    public class BusinessTransaction
    {
        private static readonly string _folderPath = Path.Combine(Path.GetTempPath(), "AlneDex.BusinessObjects");

        public void Insert(string objectType, Dictionary<string, object> businessObject)
        {
            Directory.CreateDirectory(_folderPath);
            File.AppendAllLines(Path.Combine(_folderPath, objectType), new[] { JsonSerializer.Serialize(businessObject) });
        }

        public List<Dictionary<string, string>> Select(string objectType, Dictionary<string, string> conditions)
        {
            string filePath = Path.Combine(_folderPath, objectType);
            if (!File.Exists(filePath))
                return new List<Dictionary<string, string>>();

            return File.ReadAllLines(filePath)
                .Select(line => JsonSerializer.Deserialize<Dictionary<string, string>>(line))
                .Where(businessObject => conditions.All(condition => businessObject.TryGetValue(condition.Key, out string value) && value == condition.Value))
                .ToList();
        }
    }
}

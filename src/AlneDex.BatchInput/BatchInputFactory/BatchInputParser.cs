/*
 * Runs one batch job from a definition file of Key=Value lines that name the data file, its
 * semicolon-separated Fields, the ObjectType and the Type. Import inserts each data record as a
 * business object. Any other Type writes the objects matching the query codes to the data file,
 * one line each in Fields order.
 */
using AlneDex.BatchInput.Common;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Listeners;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AlneDex.BatchInputFactory
{
    public class BatchInputParser
    {
        public void ExecuteFile(string batchInputFile, Dictionary<string, object> operationProperties, string userCode, string companyCode,
            IListener statusChangedListener, string[] queryObjectCodes, string[] queryObjectTypes, ProcessInfo processInfo, ApplicationInfo applicationInfo)
        {
            var definition = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(batchInputFile))
            {
                int separatorIndex = line.IndexOf('=');
                // A line with no '=', or one starting with '=', is skipped. A repeated key keeps
                // its last value.
                if (separatorIndex > 0)
                    definition[line.Substring(0, separatorIndex).Trim()] = line.Substring(separatorIndex + 1).Trim();
            }

            // The data file is found beside the definition file, but a rooted File value replaces
            // that folder. A missing File, Fields, Type or ObjectType key throws
            // KeyNotFoundException.
            string dataFilePath = Path.Combine(Path.GetDirectoryName(batchInputFile), definition["File"]);
            string[] fields = definition["Fields"].Split(';');
            var businessTransaction = new BusinessTransaction();

            if (definition["Type"] == "Import")
            {
                foreach (string record in File.ReadAllLines(dataFilePath))
                {
                    if (string.IsNullOrWhiteSpace(record))
                        continue;
                    string[] values = record.Split(';');
                    var businessObject = new Dictionary<string, object>(operationProperties);
                    for (int i = 0; i < fields.Length; i++)
                        businessObject[fields[i]] = i < values.Length ? values[i] : "";
                    businessTransaction.Insert(definition["ObjectType"], businessObject);
                }
            }
            else
            {
                var conditions = new Dictionary<string, string>();
                // Types and codes pair by index, so the codes array must be at least as long. Each
                // pair becomes a condition keyed <type>Code.
                for (int i = 0; i < queryObjectTypes.Length; i++)
                    conditions[$"{queryObjectTypes[i]}Code"] = queryObjectCodes[i];

                var businessObjects = businessTransaction.Select(definition["ObjectType"], conditions);
                File.WriteAllLines(dataFilePath, businessObjects.Select(businessObject => string.Join(";", fields.Select(field => businessObject[field]))));
            }
        }
    }
}

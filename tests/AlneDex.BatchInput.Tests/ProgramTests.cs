/*
 * These tests drive the test console end to end. Each test feeds scripted answers to its prompts
 * through redirected console input and captures what it prints. It then checks the output or the
 * files the runs leave in the archive folder or the export file.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace AlneDex.BatchInput.Tests
{
    public class ProgramTests
    {
        private static readonly string _marketplaceFolderPath = Path.Combine(AppContext.BaseDirectory, "Examples", "MARKETPLACE");

        /// <summary>
        /// Each answer goes on its own line, with a trailing newline so the last one is read too.
        /// The entry point gets an empty argument array.
        /// </summary>
        private static string Run(params string[] inputLines)
        {
            var output = new StringWriter();
            System.Console.SetIn(new StringReader(string.Join("\n", inputLines) + "\n"));
            System.Console.SetOut(output);
            Assembly.Load("AlneDex.BatchInput.TestConsole").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        [Fact]
        public void StoreFilePrintsTheFileIdItIsArchivedUnder()
        {
            string dataFilePath = Path.GetTempFileName();
            File.WriteAllBytes(dataFilePath, Guid.NewGuid().ToByteArray());

            string[] outputLines = Run("0", "0", "0", "3", dataFilePath).Split(Environment.NewLine);
            // The archived file ID is printed on the line right after this label.
            string fileId = outputLines[Array.IndexOf(outputLines, "FileID of copied file") + 1];

            // The archived copy must sit under the fixed company folder and match the random
            // source bytes exactly.
            string archivedFilePath = Path.Combine(Path.GetTempPath(), "AlneDex.Archive", "200000024", fileId, Path.GetFileName(dataFilePath));
            Assert.Equal(File.ReadAllBytes(dataFilePath), File.ReadAllBytes(archivedFilePath));
        }

        [Fact]
        public void ExportWritesTheCompanysImportedRecordsInItsFieldOrder()
        {
            // Inserted records stay in the store across runs, so a fresh company code keeps
            // earlier runs' records out of this export.
            string companyCode = Guid.NewGuid().ToString("N");
            string exportFilePath = Path.Combine(_marketplaceFolderPath, "BuyerDossierExport.dat");

            Run("1", "1", companyCode, "0", "1", Path.Combine(_marketplaceFolderPath, "ImportExample.batchInput"));
            Run("2", "1", companyCode, "0", "2", Path.Combine(_marketplaceFolderPath, "BuyerDossierExport.batchInput"));
            Assert.Equal(new[] { "OP-2026-017;BD-0001;12500.00", "OP-2026-017;BD-0002;8300.50", "OP-2026-021;BD-0003;4100.00" },
                File.ReadAllLines(exportFilePath));

            // Exporting for another new company code yields an empty file.
            Run("2", "1", Guid.NewGuid().ToString("N"), "0", "2", Path.Combine(_marketplaceFolderPath, "BuyerDossierExport.batchInput"));
            Assert.Empty(File.ReadAllLines(exportFilePath));

            string definitionPath = Path.GetTempFileName();
            string dataFilePath = Path.GetTempFileName();
            File.WriteAllLines(definitionPath, new[] { "Type=Import", "ObjectType=BuyerDossier", "File=" + dataFilePath, "Fields=DossierCode;BuyerName;OperationCode;Amount" });
            // The blank line is skipped. The short record gets empty OperationCode and Amount,
            // which the export writes as ;BD-0005;.
            File.WriteAllLines(dataFilePath, new[] { "BD-0004;Ana;OP-2026-030;10.00", "", "BD-0005;Rui" });
            companyCode = Guid.NewGuid().ToString("N");
            Run("1", "1", companyCode, "0", "1", definitionPath);
            Run("2", "1", companyCode, "0", "2", Path.Combine(_marketplaceFolderPath, "BuyerDossierExport.batchInput"));
            Assert.Equal(new[] { "OP-2026-030;BD-0004;10.00", ";BD-0005;" }, File.ReadAllLines(exportFilePath));
        }

        [Fact]
        public void ParameterPromptRejectsAChoiceNotOfferedAndAsksAgain()
        {
            // The choice 5 is expected to be refused, the company code options to be shown again
            // after the refusal, and the run still to end by storing a file.
            string output = Run("0", "5", "0", "0", "3", Path.Combine(_marketplaceFolderPath, "ImportExample.batchInput"));

            int invalidIndex = output.IndexOf("Invalid selection");
            Assert.True(invalidIndex > 0);
            Assert.True(output.IndexOf("options(Company Code)", invalidIndex) > 0);
            Assert.Contains("FileID of copied file", output);
        }
    }
}

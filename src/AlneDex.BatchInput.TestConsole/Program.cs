/*
 * Interactive console harness that asks for an operation, a company code and a user code, then
 * either uploads a data file through ClientArchive or runs a batch input file through
 * BatchInputParser. Each prompt comes from SelectParameters, which offers a fixed list of defaults
 * plus free entry. The operation number picks the branch and, for execution, which file list is
 * offered. Console.ReadLine is used throughout, so the program expects an attached console.
 */
using Fenlalio.CommonLibrary.SOA;
using AlneDex.Archive.Client;
using AlneDex.BatchInput.Common;
using AlneDex.BatchInputFactory;
using System;
using System.Collections.Generic;
using System.IO;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Listeners;

namespace AlneDex.BatchInput.Console
{
    internal class Program
    {

        private static string[] _defaultUserCodes = new string[] { "1000074" };
        private static string[] _defaultCompanyCodes = new string[] { "200000024" };

        /// <summary>
        /// Declared const so the MARKETPLACE and COMMUNITY folder constants below can be built from
        /// it at compile time.
        /// </summary>
        private const string _examplesFolderPath = @"C:\@Work\AlneDex\1_Applications\BatchInput\2_Src\Examples";
        private static string[] _dataFiles = new string[] {
          $@"{_examplesFolderPath}\MARKETPLACE\OperationBuyerDossiers\OperationBuyerDossiers.dat",
          $@"{_examplesFolderPath}\MARKETPLACE\ProcedureRequests\BuyerDossierProcedureRequest.dat",
          $@"{_examplesFolderPath}\MARKETPLACE\ReplyAnalisys\BuyerDossierReplyAnalisys.dat"
        };

        private const string _marketplaceExamplesFolderPath = _examplesFolderPath + @"\MARKETPLACE";
        private const string _communityExamplesFolderPath = _examplesFolderPath + @"\COMMUNITY";
        private static string[] _batchInputImportFiles = new string[] { $@"{_marketplaceExamplesFolderPath}\ImportExample.batchInput" };

        private static string[] _batchInputExportFiles = new string[] {
          $@"{_marketplaceExamplesFolderPath}\BuyerDossierExport.batchInput",

          $@"{_communityExamplesFolderPath}\CommunityExportExample.batchInput"
        };

        /// <summary>
        /// These values double as the numbers printed in the operation menu and as its valid range;
        /// OperationSelector accepts 0 up to EXECUTE_EXPORT_FILE, so a new operation needs a value
        /// above it and a new upper bound there.
        /// </summary>
        const int STORE_FILE = 0;
        const int EXECUTE_IMPORT_FILE = 1;
        const int EXECUTE_EXPORT_FILE = 2;

        static void Main(string[] args)
        {
            DoOperation();
            System.Console.WriteLine("Finished!!!");
            // Waits for Enter so the console window stays open to show the output.
            System.Console.ReadLine();
        }

        private static void DoOperation()
        {
            // Prompts run in a fixed order: operation first, then company code, then user code,
            // then the file.
            int operation = OperationSelector();

            string selectedCompanyCode = SelectParameters("Company Code", _defaultCompanyCodes);
            string selectedUserCode = SelectParameters("User Code", _defaultUserCodes);

            if (operation == STORE_FILE)
            {
                string selectedDataFile = SelectParameters("Data file", _dataFiles);
                StoreFile(selectedCompanyCode, selectedUserCode, selectedDataFile);
            }
            else
            {
                // Any operation other than STORE_FILE lands here; EXECUTE_IMPORT_FILE offers the
                // import list, and every other value offers the export list.
                string operationBatchFilename = SelectParameters("Batch input file", operation == EXECUTE_IMPORT_FILE ? _batchInputImportFiles :_batchInputExportFiles);
                ExecuteFile(selectedCompanyCode, selectedUserCode, operationBatchFilename);
            }

        }

        private static void ExecuteFile(string companyCode, string userCode, string batchInputFile)
        {
            System.Console.WriteLine($"Company code: {companyCode}");
            System.Console.WriteLine($"Username:  {userCode}");

            // The user and company codes are handed over several times: in this property bag under
            // the keys "UserCode" and "CompanyCode", as plain arguments, and as query objects.
            var operationProperties = new Dictionary<string, object>();
            operationProperties.Add("UserCode", userCode);
            operationProperties.Add("CompanyCode", companyCode);

            // The code and type arrays are parallel, so index 0 pairs userCode with "User" and
            // index 1 pairs companyCode with "Company"; both arrays must keep the same order and
            // length.
            string[] queryObjectCodes = new string[2];
            string[] queryObjectTypes = new string[2];
            queryObjectCodes[0] = userCode;
            queryObjectCodes[1] = companyCode;
            queryObjectTypes[0] = "User";
            queryObjectTypes[1] = "Company";

            // A single default request message info feeds both ProcessInfo and ApplicationInfo
            // below.
            var requestMessageInfo = RequestMessageInfoFactory.GetDefaultRequestMessageInfo();

            // No status listener is registered, so null is what ExecuteFile receives.
            IListener oStatusChangedListener = null;

            BatchInputParser oBatchInputParser = new BatchInputParser();
            oBatchInputParser.ExecuteFile(
              batchInputFile,
              operationProperties, userCode, companyCode, oStatusChangedListener, queryObjectCodes, queryObjectTypes,
              new ProcessInfo(requestMessageInfo),
              new ApplicationInfo(requestMessageInfo));
        }

        private static void StoreFile(string companyCode, string userCode, string dataFilePath)
        {
            string fileId = copyFileToArchive(dataFilePath, userCode, companyCode);
            System.Console.WriteLine("FileID of copied file");
            System.Console.WriteLine(fileId);
        }

        private static string SelectParameters(string optionName, string[] defaultValues)
        {
            
            while (true)
            {
                System.Console.WriteLine();
                System.Console.WriteLine();
                System.Console.WriteLine($"Please select one of the given options({optionName}):");
                System.Console.WriteLine($"Select a default value of ({optionName}):");
                // Options are numbered from 0; with two defaults the menu shows 0 and 1 for them
                // and 2 for a new value.
                for (int i = 0; i < defaultValues.Length; i++)
                {
                    System.Console.WriteLine($"  {i} - Default value: {defaultValues[i]}:");
                }


                System.Console.WriteLine();
                System.Console.WriteLine($"{defaultValues.Length} - Insert a new value ({optionName}):");

                string input = System.Console.ReadLine();
                // The accepted range is 0 to Length inclusive, with Length meaning free entry;
                // anything else, including non-numeric text, prints "Invalid selection" and shows
                // the menu again.
                if (int.TryParse(input, out int result) && result >= 0 && result <= defaultValues.Length)
                {
                    // Choosing the free-entry number reads one more line and returns it exactly as
                    // typed, with no check.
                    if (result == defaultValues.Length)
                        return System.Console.ReadLine();
                    else
                        return defaultValues[result];
                }

                System.Console.WriteLine("Invalid selection");
            }
        }

        private static int OperationSelector()
        {
            while (true)
            {
                System.Console.WriteLine();
                System.Console.WriteLine("Please select:");
                System.Console.WriteLine($"{STORE_FILE} - Store File");
                System.Console.WriteLine($"{EXECUTE_IMPORT_FILE} - Execute Import File");
                System.Console.WriteLine($"{EXECUTE_EXPORT_FILE} - Execute Export File");

                string input = System.Console.ReadLine();

                // Unlike SelectParameters, invalid input here prints no message and simply shows
                // the menu again.
                if(int.TryParse(input, out int result) && result >= 0 && result <= EXECUTE_EXPORT_FILE)
                    return result;
            }
        }


        private static string copyFileToArchive(string filePath, string userCode, string companyCode)
        {
            ClientArchive oClientArchive = new ClientArchive();
            byte[] byteArray = null;
            var fileInfo = new FileInfo(filePath);
            FileStream oFileStreamInput;
          
            

            // When the file is missing or longer than Int32.MaxValue bytes, this block is skipped
            // and byteArray is still null when passed to StoreTempFileFromByteArr.
            if (fileInfo != null && fileInfo.Exists == true && fileInfo.Length <= Int32.MaxValue)
            {
                byteArray = new byte[fileInfo.Length];
                oFileStreamInput = fileInfo.OpenRead();
                // The buffer is filled by a single Read call over the whole file length.
                oFileStreamInput.Read(byteArray, 0, Convert.ToInt32(fileInfo.Length));
                oFileStreamInput.Close();
            }

            // The id returned by StoreTempFileFromByteArr is passed straight to StoreTempFile with
            // false as its last argument, and that same id is what the caller prints.
            string tempFileId = oClientArchive.StoreTempFileFromByteArr(filePath, byteArray, userCode, companyCode);
            oClientArchive.StoreTempFile(tempFileId, userCode, companyCode, false);

            return tempFileId;
        }
    }
}

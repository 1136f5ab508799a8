// Stand-in for the AlneDex archive client: the archive server can't be had here, so its files
// are kept under the temp folder, in Temp/<FileID>/ until they are stored in <CompanyCode>/<FileID>/.
using System;
using System.IO;

namespace AlneDex.Archive.Client
{
    public class ClientArchive
    {
        private static readonly string _archiveFolderPath = Path.Combine(Path.GetTempPath(), "AlneDex.Archive");

        public string StoreTempFileFromByteArr(string fileName, byte[] content, string userCode, string companyCode)
        {
            string tempFileId = Guid.NewGuid().ToString("N");
            string tempFolderPath = Path.Combine(_archiveFolderPath, "Temp", tempFileId);
            Directory.CreateDirectory(tempFolderPath);
            File.WriteAllBytes(Path.Combine(tempFolderPath, Path.GetFileName(fileName)), content);
            return tempFileId;
        }

        public void StoreTempFile(string tempFileId, string userCode, string companyCode, bool keepTempFile)
        {
            string tempFolderPath = Path.Combine(_archiveFolderPath, "Temp", tempFileId);
            string archiveFolderPath = Path.Combine(_archiveFolderPath, companyCode, tempFileId);
            Directory.CreateDirectory(archiveFolderPath);
            foreach (string tempFilePath in Directory.GetFiles(tempFolderPath))
                File.Copy(tempFilePath, Path.Combine(archiveFolderPath, Path.GetFileName(tempFilePath)));
            if (!keepTempFile)
                Directory.Delete(tempFolderPath, true);
        }
    }
}

/*
 * Moves every .jpg in the program's own folder whose name doesn't begin with a listed SKU into an
 * "archive" subfolder there. It reads the SKUs from a fixed text file first, then tests each image
 * against them, so the list must be loaded before the scan starts.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace ClearSkuImages
{
    class Program
    {
        static void Main(string[] args)
        {            
            CheckAndRemoveImages();
        }

        public static void CheckAndRemoveImages()
        {
            string exePath = AppDomain.CurrentDomain.BaseDirectory;
            bool isExists = Directory.Exists(exePath + "archive");
            if (!isExists)
            {
                Directory.CreateDirectory(exePath + "archive");
            }
            DirectoryInfo imgDir = new DirectoryInfo(exePath);
            StreamReader objReadFile = File.OpenText(@"c:\webroot\ActiveSku.txt");
            List<string> Skus = new List<string>();
            string strToAdd = objReadFile.ReadLine();
            // Reading stops at the first blank line as well as at end of file, so SKUs after a
            // blank line are never loaded.
            while (!string.IsNullOrEmpty(strToAdd))
            {               
                Skus.Add(strToAdd);
                strToAdd = objReadFile.ReadLine();
            }
            objReadFile.Close();
            bool isFound = false;

            FileInfo[] imgFiles = imgDir.GetFiles("*.jpg");           

            // With an empty SKU list nothing is moved, rather than every image being archived.
            if (imgFiles != null && imgFiles.Length > 0 && Skus.Count > 0)
            {
                foreach (FileInfo imgfile in imgFiles)
                {
                    isFound = false;
                    foreach (string skuId in Skus)
                    {
                        if (!string.IsNullOrEmpty(skuId))
                        {
                            // This is a case-insensitive prefix test: SKU "ab12" keeps
                            // "AB12_front.jpg", and also "AB123.jpg".
                            if (imgfile.Name.ToUpper().StartsWith(skuId.ToUpper()))
                            {
                                isFound = true;
                                break;
                            }
                        }                        
                    }

                    // An image whose name already stands in the archive is left in place,
                    // so the archived copy is kept and the run goes on.
                    string archivedPath = Path.Combine(exePath, "archive", imgfile.Name);
                    if (!isFound && !File.Exists(archivedPath))
                    {
                        imgfile.MoveTo(archivedPath);
                        Console.WriteLine("archived " + imgfile.Name);
                    }
                }
            }
            // This prints whether or not any image was moved.
            Console.WriteLine("Successfully.");
        }
    }
}

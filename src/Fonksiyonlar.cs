/*
 * Deletes a directory tree or a single file and reports the outcome as a status string. A missing
 * path does not throw: it returns a "not found" string and also writes the path to the console.
 */
using System;
using System.IO;

namespace DorreTor
{
    internal class Fonksiyonlar
    {
        public string KlasorSil(string klasorYolu)
        {
            string sonuc = "";
            if (Directory.Exists(klasorYolu))
            {
                foreach (string dosya in Directory.GetFiles(klasorYolu))
                {
                    File.Delete(dosya);
                }

                foreach (string klasor in Directory.GetDirectories(klasorYolu))
                {
                    // Subdirectories are emptied and removed depth-first, so the Directory.Delete
                    // below always runs on an empty folder. The recursive call's returned string
                    // is discarded.
                    KlasorSil(klasor);
                }

                Directory.Delete(klasorYolu);
                sonuc = "Klasör silindi";
            }
            else
            {
                sonuc = "Klasör bulunamadı";
                Console.WriteLine($"Klasör bulunamadı: {klasorYolu}");
            }
            return sonuc;
        }

        public string DosyaSil(string dosyaYolu)
        {
            string sonuc = "";
            if (File.Exists(dosyaYolu))
            {
                File.Delete(dosyaYolu);
                sonuc = "Dosya silindi";
            }
            else
            {
                sonuc = "Dosya bulunamadı";
                Console.WriteLine($"Dosya bulunamadı: {dosyaYolu}");
            }
            return sonuc;
        }
    }
}

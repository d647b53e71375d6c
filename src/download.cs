/*
 * Downloads a file from a URL to a local path and mirrors the progress percentage into a
 * ProgressBar and Label. If the saved file has a .zip extension, it then extracts the file into a
 * folder under the application's startup directory. The completion handler starts the extraction
 * and stores that task in a shared local, so the method awaits it after the download finishes.
 * Errors are logged, shown in the label and rethrown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DorreTor
{
    internal class download
    {
        public async Task downloadSourceForge(ProgressBar progressBar, Label label, string indirmeUrl, string kaydetmeYolu, string klasor)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // Starts as a completed task, so the await below does nothing if the
                    // completion handler never assigns it.
                    Task cikarma = Task.CompletedTask;
                    client.DownloadProgressChanged += (s, e) =>
                    {
                        progressBar.Value = e.ProgressPercentage;
                        Console.WriteLine($"İndirme durumu: {e.ProgressPercentage}%");
                        label.Text = e.ProgressPercentage.ToString() + "%";
                    };

                    Func<object, AsyncCompletedEventArgs, Task> tamamlandi = async (s, e) =>
                    {
                        if (e.Error != null)
                        {
                            Console.WriteLine("Hata oluştu: " + e.Error.Message);
                        }
                        else
                        {
                            Console.WriteLine("İndirme tamamlandı!");
                            label.Text = "Dosyalar çıkarılıyor.";

                            // ZIP dosyasını çıkartmadan önce uzantıyı kontrol edin
                            if (Path.GetExtension(kaydetmeYolu).Equals(".zip", StringComparison.OrdinalIgnoreCase))
                            {
                                // Extraction runs on a thread-pool thread to avoid blocking the UI
                                // thread. ExtractToDirectory throws if a file it would write
                                // already exists.
                                await Task.Run(() => ZipFile.ExtractToDirectory(kaydetmeYolu, Path.Combine(Application.StartupPath, klasor)));
                                Console.WriteLine("Dosyalar başarıyla çıkarıldı.");
                            }
                            else
                            {
                                Console.WriteLine("İndirilen dosya bir ZIP dosyası değil.");
                            }
                        }
                    };
                    client.DownloadFileCompleted += (s, e) => cikarma = tamamlandi(s, e);

                    Console.WriteLine("İndirme başlıyor...");
                    await client.DownloadFileTaskAsync(new Uri(indirmeUrl), kaydetmeYolu);
                    // Awaiting the stored task makes the method finish only after extraction. Any
                    // extraction exception reaches the catch below.
                    await cikarma;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Hata oluştu: " + ex.Message);
                label.Text = "Hata oluştu: " + ex.Message;
                throw;
            }
        }
    }
}

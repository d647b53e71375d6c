/*
 * xUnit tests run downloadSourceForge against a file URI that points to a zip built on the fly.
 * They also check what KlasorSil and DosyaSil return for existing and missing paths. Each test
 * instance uses its own random directory under the temp folder, kok. Bekle waits for each download
 * by pumping the Windows Forms message loop, because continuations are posted to the UI
 * synchronization context.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorreTor;
using Xunit;

public class Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets a fresh random path; nothing
    /// creates it here.
    /// </summary>
    private readonly string kok = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    /// <summary>
    /// Blocking with Wait would deadlock, because continuations posted to the Windows Forms context
    /// need this thread to run; DoEvents runs them, and the assert fails after 10 seconds.
    /// </summary>
    private static Task Bekle(Task gorev)
    {
        Assert.True(SpinWait.SpinUntil(() =>
        {
            Application.DoEvents();
            return gorev.IsCompleted;
        }, 10000));
        return gorev;
    }

    [Fact]
    public void IndirirVeZipiCikarir()
    {
        // With this context installed, the method's awaits resume on this thread, where Bekle
        // pumps them.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        StringWriter cikti = new StringWriter();
        // Console output is captured so the printed success and non-zip messages can be checked.
        Console.SetOut(cikti);
        Directory.CreateDirectory(Path.Combine(kok, "kaynak", "alt"));
        File.WriteAllText(Path.Combine(kok, "kaynak", "alt", "a.txt"), "merhaba");
        ZipFile.CreateFromDirectory(Path.Combine(kok, "kaynak"), Path.Combine(kok, "kaynak.zip"));
        // A file URI lets the download run without any network.
        string url = new Uri(Path.Combine(kok, "kaynak.zip")).AbsoluteUri;
        ProgressBar progressBar = new ProgressBar();
        Label label = new Label();

        Assert.Equal(TaskStatus.RanToCompletion, Bekle(new download().downloadSourceForge(progressBar, label, url, Path.Combine(kok, "indirilen.zip"), Path.Combine(kok, "cikan"))).Status);
        Assert.Contains("Dosyalar başarıyla çıkarıldı.", cikti.ToString());
        Assert.Equal("merhaba", File.ReadAllText(Path.Combine(kok, "cikan", "alt", "a.txt")));
        Assert.Equal(100, progressBar.Value);
        Assert.Equal("Dosyalar çıkarılıyor.", label.Text);

        // Running the same download again onto outputs that already exist is expected to fault and
        // to leave an error prefix in the label.
        Assert.True(Bekle(new download().downloadSourceForge(progressBar, label, url, Path.Combine(kok, "indirilen.zip"), Path.Combine(kok, "cikan"))).IsFaulted);
        Assert.StartsWith("Hata oluştu: ", label.Text);
        Assert.True(Bekle(new download().downloadSourceForge(progressBar, label, url + "x", Path.Combine(kok, "yok.zip"), Path.Combine(kok, "yok"))).IsFaulted);

        // Only the target name differs from the first run, so the name alone decides whether the
        // file is extracted; a non-zip name downloads the file but creates no extraction folder.
        Assert.Equal(TaskStatus.RanToCompletion, Bekle(new download().downloadSourceForge(progressBar, label, url, Path.Combine(kok, "indirilen.bin"), Path.Combine(kok, "cikmayan"))).Status);
        Assert.Contains("bir ZIP dosyası değil.", cikti.ToString());
        Assert.True(File.Exists(Path.Combine(kok, "indirilen.bin")));
        Assert.False(Directory.Exists(Path.Combine(kok, "cikmayan")));
    }

    [Fact]
    public void KlasorSilTumunuSiler()
    {
        Directory.CreateDirectory(Path.Combine(kok, "alt"));
        File.WriteAllText(Path.Combine(kok, "a.txt"), "a");
        File.WriteAllText(Path.Combine(kok, "alt", "b.txt"), "b");

        // The folder holds a file and a non-empty subfolder, so deletion must be recursive; the
        // second call reports not found instead of throwing.
        Assert.Equal("Klasör silindi", new Fonksiyonlar().KlasorSil(kok));
        Assert.False(Directory.Exists(kok));
        Assert.Equal("Klasör bulunamadı", new Fonksiyonlar().KlasorSil(kok));
    }

    [Fact]
    public void DosyaSilDosyayiSiler()
    {
        // GetTempFileName creates an empty file, so the first call has something to delete.
        string dosya = Path.GetTempFileName();

        Assert.Equal("Dosya silindi", new Fonksiyonlar().DosyaSil(dosya));
        Assert.False(File.Exists(dosya));
        Assert.Equal("Dosya bulunamadı", new Fonksiyonlar().DosyaSil(dosya));
    }
}

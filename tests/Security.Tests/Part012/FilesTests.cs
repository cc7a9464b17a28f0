using System.IO.Compression;
using System.Text;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.FullSysInfoFilePath;
using Xunit;

namespace Security.Tests.Part012
{
    public class FilesTests
    {
        [Fact]
        public void FileUtility_CopiesMovesAndDeletesFiles()
        {
            using var dir = new TempDir();
            string source = dir.File("a.txt", "one");
            string copy = Path.Combine(dir.Path, "b.txt");
            string moved = Path.Combine(dir.Path, "c.txt");

            FileUtility.CopyFile(source, copy);
            dir.File("c.txt", "old");
            FileUtility.MoveFile(copy, moved);
            FileUtility.DeleteFile(source);

            Assert.False(File.Exists(source));
            Assert.False(File.Exists(copy));
            Assert.Equal("one", File.ReadAllText(moved));
            Assert.Equal(Encoding.UTF8.GetBytes("one"), FileUtility.GetByteStream(moved));
        }

        [Fact]
        public void FileUtility_SkipsACopyIntoAMissingFolderAndAPathThatIsNothingButInvalidCharacters()
        {
            using var dir = new TempDir();
            string source = dir.File("a.txt", "one");

            FileUtility.CopyFile(source, Path.Combine(dir.Path, "missing", "b.txt"));
            FileUtility.CopyFile("\0", Path.Combine(dir.Path, "b.txt"));

            Assert.Single(Directory.GetFiles(dir.Path));
            Assert.Throws<FileNotFoundException>(() => FileUtility.GetByteStream(Path.Combine(dir.Path, "none.txt")));
        }

        [Fact]
        public void FileUtility_WritesUwpPackageFileAndXmlWithoutNamespaces()
        {
            using var dir = new TempDir();
            Directory.CreateDirectory(Path.Combine(dir.Path, "UWP"));
            string xml = Path.Combine(dir.Path, "project.xml");

            FileUtility.CreatePackageInstalledFileForUWP(dir.Path, isFull: true);
            FileUtility.SerializerUTF8(typeof(ProjectType), new ProjectType { LOB = "Commercial" }, xml);

            Assert.Equal("0", File.ReadAllText(Path.Combine(dir.Path, "UWP", "package.txt")));
            string text = File.ReadAllText(xml);
            Assert.Contains("<ProjectType><LOB>Commercial</LOB></ProjectType>", text);
            Assert.DoesNotContain("xmlns", text);
        }

        [Fact]
        public void DirectoryUtility_CreatesListsAndDeletesFolders()
        {
            using var dir = new TempDir();
            string sub = Path.Combine(dir.Path, "sub");
            DirectoryUtility.CreateDirectory(sub);
            dir.File("sub/a.json", "{}");
            dir.File("sub/b.txt", "x");
            dir.File("sub/inner/c.json", "{}");

            Assert.Equal(new[] { "a.json" }, DirectoryUtility.GetFileInfosForJson(sub).Select(f => f.Name));
            Assert.True(FileUtility.IsFileExists(sub));
            Assert.True(DirectoryUtility.AreBothDirectoryPathsSame(sub + Path.DirectorySeparatorChar, sub));

            Assert.True(DirectoryUtility.DeleteFilesInDirectory(sub));
            Assert.Empty(Directory.GetFiles(sub));
            Assert.True(Directory.Exists(Path.Combine(sub, "inner")));
            Assert.True(DirectoryUtility.DeleteDirectory(sub));
            Assert.False(Directory.Exists(sub));
            Assert.False(FileUtility.IsFileExists(sub));
        }

        [Fact]
        public void ZipUtility_PackagesAFolderAndAFileAndGzips()
        {
            using var dir = new TempDir();
            string root = Path.Combine(dir.Path, "chest");
            dir.File("chest/report one.xml", "<a/>");
            dir.File("chest/logs/b.txt", "bee");

            string package = ZipUtility.CompressFolder(root);
            string gz = ZipUtility.GZipPackage(Path.Combine(root, "logs", "b.txt"));

            using (ZipArchive archive = ZipFile.OpenRead(package))
            {
                Assert.Contains(archive.Entries, e => e.FullName == "report_one.xml");
                Assert.Contains(archive.Entries, e => e.FullName == "logs/b.txt");
            }
            Assert.Equal("<a/>", ZipUtility.ExtractFileContentFromZip(package, "report_one.xml").ToString());
            using var gzip = new GZipStream(File.OpenRead(gz), CompressionMode.Decompress);
            Assert.Equal("bee", new StreamReader(gzip).ReadToEnd());
            Assert.Equal("text/xml", ZipUtility.GetContentType("x.xml"));
            Assert.Equal(string.Empty, ZipUtility.GetContentType("x.XML"));
        }

        [Fact]
        public void ZipUtility_CompressesADirectoryAndExtractsIt()
        {
            using var dir = new TempDir();
            dir.File("src/a/one.txt", "line1\nline2");
            string zip = Path.Combine(dir.Path, "out.zip");
            string target = Path.Combine(dir.Path, "target");

            Assert.True(ZipUtility.CompressDirectory(Path.Combine(dir.Path, "src"), zip));
            Assert.True(ZipUtility.ExtractToDirectory(zip, target));

            Assert.Equal("line1\nline2", File.ReadAllText(Path.Combine(target, "a", "one.txt")));
            Assert.Equal("line1line2", ZipUtility.ExtractFileContentFromZip(zip, "one.txt").ToString());
            Assert.Equal(string.Empty, ZipUtility.ExtractFileContentFromZip(zip, "ONE.txt").ToString());
            Assert.False(ZipUtility.ExtractToDirectory(zip, string.Empty));
        }

        [Fact]
        public void ZipUtility_CompressDirectoryFailsAndKeepsAFileThatIsAlreadyThere()
        {
            using var dir = new TempDir();
            dir.File("src/one.txt", "x");
            string zip = dir.File("out.zip", "not a zip");

            Assert.False(ZipUtility.CompressDirectory(Path.Combine(dir.Path, "src"), zip));
            Assert.Equal("not a zip", File.ReadAllText(zip));
        }

        [Fact]
        public void DeltaFileGenerator_MakesAPatchAndRebuildsTheChangedSnapshot()
        {
            using var dir = new TempDir();
            string baseFile = dir.File("base.json", "{\"cpu\":\"i5\",\"ram\":\"8GB\",\"disk\":\"256GB\"}");
            string changed = dir.File("new.json", "{\"cpu\":\"i5\",\"ram\":\"16GB\",\"disk\":\"256GB\"}");
            string patch = Path.Combine(dir.Path, "patch.txt");
            string delta = Path.Combine(dir.Path, "delta.json");
            var generator = new DeltaFileGenerator();

            Assert.True(generator.GeneratePatch(baseFile, changed, patch));
            Assert.True(generator.GenerateDelta(patch, baseFile, delta));

            Assert.Equal(DeltaFileGenerator.ReadContent(changed), DeltaFileGenerator.ReadContent(delta));
        }

        [Fact]
        public void DeltaFileGenerator_WritesNoPatchForEqualSnapshotsAndRemovesTheOldOne()
        {
            using var dir = new TempDir();
            string baseFile = dir.File("base.json", "{\"a\":1}");
            string same = dir.File("same.json", "  {\"a\":1}\n");
            string patch = dir.File("patch.txt", "stale");

            Assert.False(new DeltaFileGenerator().GeneratePatch(baseFile, same, patch));
            Assert.False(File.Exists(patch));
            Assert.False(new DeltaFileGenerator().GenerateDelta(Path.Combine(dir.Path, "none.txt"), baseFile, Path.Combine(dir.Path, "d.json")));
        }
    }
}

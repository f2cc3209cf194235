/*
 * Declares shared contracts for a SharpZipLib-based zip layer. These cover name-transform and
 * scan-filter interfaces, delegates for scan, failure and progress events, and data-source and
 * archive-storage interfaces. It also declares enums for Zip64 use, compression method, archive
 * testing, update mode and deflate strategy. Only signatures and values appear here; the
 * event-args and entry types come from the ICSharpCode namespaces.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
namespace FenreNo.SharpZipLib.Core
{
	public interface INameTransform
	{
		string TransformFile(string name);
		string TransformDirectory(string name);
	}
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);
	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);
	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);
	public interface IScanFilter
	{
		bool IsMatch(string name);
	}
	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);
	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);
	public delegate void ProgressHandler(object sender, ProgressEventArgs e);
}
namespace FenreNo.SharpZipLib.Zip
{
	public delegate void ZipTestResultHandler(TestStatus status, string message);
	public interface IStaticDataSource
	{
		Stream GetSource();
	}
	public interface IDynamicDataSource
	{
		Stream GetSource(ZipEntry entry, string name);
	}
	public enum UseZip64
	{
		Off,
		On,
		Dynamic
	}
	/// <summary>
	/// Stored is 0, and Deflate64 takes 9 implicitly from Deflated = 8; BZip2 and WinZipAES carry
	/// explicit values.
	/// </summary>
	public enum CompressionMethod
	{
		Stored,
		Deflated = 8,
		Deflate64,
		BZip2 = 11,
		WinZipAES = 99
	}
	public enum TestStrategy
	{
		FindFirstError,
		FindAllErrors
	}
	public enum TestOperation
	{
		Initialising,
		EntryHeader,
		EntryData,
		EntryComplete,
		MiscellaneousTests,
		Complete
	}
	public enum FileUpdateMode
	{
		Safe,
		Direct
	}
	public interface IArchiveStorage
	{
		FileUpdateMode UpdateMode { get; }
		Stream GetTemporaryOutput();
		Stream ConvertTemporaryToFinal();
		Stream MakeTemporaryCopy(Stream stream);
		Stream OpenForDirectUpdate(Stream stream);
		void Dispose();
	}
	/// <summary>
	/// Declared internal, so only this assembly can see this factory for tagged data blocks.
	/// </summary>
	internal interface ITaggedDataFactory
	{
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}
	namespace Compression
	{
		public enum DeflateStrategy
		{
			Default,
			Filtered,
			HuffmanOnly
		}
	}
}

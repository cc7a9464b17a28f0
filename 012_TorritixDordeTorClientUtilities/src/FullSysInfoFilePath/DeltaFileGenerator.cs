/*
 * Builds a text patch from the differences between two files with diff-match-patch, and separately
 * applies such a patch to a base file to write the patched result. GeneratePatch and GenerateDelta
 * each delete any existing output first, read their inputs through ReadContent and write through
 * WriteContent. Both catch every exception, log its message and return false. GenerateDelta
 * expects the patch file in the text form that patch_toText produces, which is what GeneratePatch
 * writes.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using DiffMatchPatch;

using ILogger = Torritix.DordeTor.Client.Logger.ILogger;
using LogManager = Torritix.DordeTor.Client.Logger.LogManager;

namespace Torritix.DordeTor.Client.Utilities.FullSysInfoFilePath
{
    public class DeltaFileGenerator : IDeltaFileGenerator
    {
        private readonly ILogger _logger = LogManager.GetLogger(typeof(DeltaFileGenerator));

        public bool GeneratePatch(string baseFile, string compareFile, string patchFilePath)
        {
            diff_match_patch dmp = new diff_match_patch();
            try
            {
                // The old patch is deleted before any input is read, so if reading fails or the
                // inputs turn out equal, no patch file is left at this path.
                if (File.Exists(patchFilePath))
                {
                    _logger.Info($"SysInfo flow delete operation : patchFilePath is getting deleted." +
                                $" patchFilePath={patchFilePath}, baseFile={baseFile}, compareFile={compareFile}");
                    File.Delete(patchFilePath);
                }
                string sourceContent = ReadContent(baseFile);
                string changedContent = ReadContent(compareFile);

                // The contents compared here are already trimmed, so files that differ only in
                // leading or trailing whitespace count as equal and yield false.
                if (sourceContent.Equals(changedContent))
                {
                    _logger.Info($"Patch to Text File cannot be generated because sourcefile:{baseFile}, changedfile:{compareFile} are equal.");
                    return false;
                }
                List<Patch> patches = dmp.patch_make(sourceContent, changedContent);
                string patchText = dmp.patch_toText(patches);
                // WriteLine adds a trailing newline, which ReadContent trims off again when
                // GenerateDelta reads the patch back.
                WriteContent(patchFilePath, patchText);
                _logger.Info($"Patch to Text File creation status:{true}");
                return true;
            }
            catch (Exception e)
            {
                _logger.Error($"Error occurred while creating patch to text file, source file:{baseFile}, changed file:{compareFile} with error details {e.Message}.");

            }

            return false;
        }

        public bool GenerateDelta(string patchSysInfo, string fullSysInfo, string deltaFilePath)
        {
            diff_match_patch dmp = new diff_match_patch();

            try
            {
                if (File.Exists(deltaFilePath))
                {
                    _logger.Info($"SysInfo flow delete operation : deltaFilePath is getting deleted." +
                                $"deltaFilePath = {deltaFilePath}," +
                                $"fullSysInfo= {fullSysInfo}," +
                                $"patchSysInfo={patchSysInfo}");
                    File.Delete(deltaFilePath);
                }
                string patchContent = ReadContent(patchSysInfo);
                string fullSysInfoContent = ReadContent(fullSysInfo);

                List<Patch> patches = dmp.patch_fromText(patchContent);
                // Element 0 of the result array is the patched text, and only that is written. The
                // per-patch success flags in the other element are not read, so this returns true
                // however many patches applied.
                object[] results = dmp.patch_apply(patches, fullSysInfoContent);
                WriteContent(deltaFilePath, results[0] as string);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error($"Error occurred while creating delta to patch and base file, baseFile:{fullSysInfo}, patch file:{patchSysInfo} with error details {e.Message}.");

            }
            return false;
        }
        public static string ReadContent(string filePath)
        {
            // The reader is built with detectEncoding true, so a byte-order mark overrides UTF-8.
            // Because the result is trimmed, an empty or all-whitespace file gives an empty
            // string.
            string content = string.Empty;
            // Create an instance of StreamReader to read from a file.
            // The using statement also closes the StreamReader.
            using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8, true))
            {
                // Read the whole file and trim surrounding whitespace.
                content = sr.ReadToEnd().Trim();
            }

            return content;
        }

        public static void WriteContent(string filePath, string contents)
        {
            // Passing false for append overwrites any existing file rather than adding to it.
            using (StreamWriter outputFile = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                outputFile.WriteLine(contents);
                outputFile.Close();
            }
        }


    }
}

/*
 * Reads the make-style dependency file that protoc wrote for one proto and returns its listed
 * inputs as an F# list, or an empty list when that file is absent.
 */
using System;
using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.FSharp.Collections;

namespace Grpc.FSharp.Tools {
    internal static class DependencyFile {
        /// <summary>Returns the inputs that protoDepDir/[proto name].protodep lists, in order.</summary>
        public static FSharpList<string> readDependencyInputs(string protoDepDir, string proto, TaskLoggingHelper log) {
            var path = Path.Combine(protoDepDir, Path.GetFileNameWithoutExtension(proto) + ".protodep");
            if (!File.Exists(path)) {
                log.LogMessage(MessageImportance.Low, "No dependency file {0}", path);
                return FSharpList<string>.Empty;
            }
            // Backslash line continuations, with CRLF or LF endings, become spaces, so the whole
            // rule reads as one line.
            var text = File.ReadAllText(path).Replace("\\\r\n", " ").Replace("\\\n", " ");
            // Drops the target and its ": " separator, keeping only the inputs.
            var inputs = text.Substring(text.IndexOf(": ") + 2);
            // An empty separator array splits on any whitespace, and empty entries are dropped.
            return ListModule.OfArray(inputs.Split(new char[0], StringSplitOptions.RemoveEmptyEntries));
        }
    }
}

using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.FSharp.Collections;

namespace ProtoDependencies {
    /// <summary>
    /// Returns, for each Protobuf item, the input files that its protoc dependency file lists.
    /// </summary>
    public class ProtoReadDependencies : Task {
        [Required]
        public ITaskItem[] Protobuf { get; set; }

        /// <summary>The folder of protoc dependency files.</summary>
        [Required]
        public string ProtoDepDir { get; set; }

        [Output]
        public ITaskItem[] Dependencies { get; set; }

        public override bool Execute() {
            Dependencies = ListModule.ToArray(ListModule.Collect(
                new DependencyItemMapping.DependencyListMapper(this), ListModule.OfArray(Protobuf)));
            return !Log.HasLoggedErrors;
        }
    }
}

/*
 * Turns a proto task item into a list of dependency task items, one per dependency path read for
 * it. The list mapper reads the dependency paths using its owner's dependency directory and log,
 * then maps each path through a per-proto item mapper. Both derive from FSharpFunc so F# list
 * functions can call them.
 */
using System;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Grpc.FSharp.Tools;

namespace ProtoDependencies {
    internal static class DependencyItemMapping {
        [Serializable]
        internal sealed class DependencyItemMapper : FSharpFunc<string, ITaskItem> {
            public ITaskItem proto;

            internal DependencyItemMapper(ITaskItem proto) {
                this.proto = proto;
            }

            public override ITaskItem Invoke(string dep) {
                var item = new TaskItem(dep);
                // Tags each dependency with the proto it came from, so a dependency "b.proto" read
                // for "a.proto" gets Source "a.proto".
                item.SetMetadata("Source", proto.ItemSpec);
                return item;
            }
        }

        [Serializable]
        internal sealed class DependencyListMapper : FSharpFunc<ITaskItem, FSharpList<ITaskItem>> {
            public ProtoReadDependencies Owner;

            internal DependencyListMapper(ProtoReadDependencies owner) {
                this.Owner = owner;
            }

            public override FSharpList<ITaskItem> Invoke(ITaskItem proto) {
                // Owner is read at call time, so it must be non-null and have ProtoDepDir and Log
                // set before Invoke runs.
                var deps = DependencyFile.readDependencyInputs(Owner.ProtoDepDir, proto.ItemSpec, Owner.Log);
                // A new item mapper is built for each proto, so every output item carries that
                // proto's ItemSpec.
                return ListModule.Map<string, ITaskItem>(new DependencyItemMapper(proto), deps);
            }
        }
    }
}

using System;
using System.Collections.Concurrent;


namespace uniffi.zenlerio_ffi {
    /// <summary>
    /// Converts SyncStatus to and from a 4-byte big-endian integer tag. The tags 1 to 5 must match
    /// the numbering on the native side, so changing or reordering them breaks decoding in both
    /// directions.
    /// </summary>
    internal class FfiConverterTypeSyncStatus: FfiConverterRustBuffer<SyncStatus> {
        public override SyncStatus Read(BigEndianStream stream) {
            // Tags start at 1, not 0, so a zero-filled buffer lands in the default branch and
            // throws instead of reading as Idle.
            var value = stream.ReadInt();
            switch (value) {
                case 1:
                return SyncStatus.Idle;
                case 2:
                return SyncStatus.Running;
                case 3:
                return SyncStatus.Offline;
                case 4:
                return SyncStatus.Error;
                case 5:
                return SyncStatus.Terminated;
                default:
                // Any tag outside 1 to 5 means the buffer and this converter disagree on the enum,
                // so decoding stops here rather than guessing a status.
                throw new InternalException(System.String.Format("invalid enum value '{0}' in FfiConverterTypeSyncStatus.Read()", value));
            }
        }

        /// <summary>
        /// Every status is written as exactly one 4-byte int, so the size does not depend on the
        /// value.
        /// </summary>
        public override int AllocationSize(SyncStatus value) {
            return 4;
        }

        public override void Write(SyncStatus value, BigEndianStream stream) {
            switch (value) {
                case SyncStatus.Idle:
                stream.WriteInt(1);
                break;
                case SyncStatus.Running:
                stream.WriteInt(2);
                break;
                case SyncStatus.Offline:
                stream.WriteInt(3);
                break;
                case SyncStatus.Error:
                stream.WriteInt(4);
                break;
                case SyncStatus.Terminated:
                stream.WriteInt(5);
                break;
                // Reached only for a SyncStatus value outside the five named members, for example
                // a cast integer.
                default:
                throw new InternalException(System.String.Format("invalid enum value '{0}' in FfiConverterTypeSyncStatus.Write()", value));
            }
        }

        /// <summary>
        /// Shared single converter, since it keeps no per-call state.
        /// </summary>
        public static FfiConverterTypeSyncStatus INSTANCE = new FfiConverterTypeSyncStatus();
    }
    
    
    
    /// <summary>
    /// A single diff describing a change to timeline children.
    /// </summary>
    internal record TimelineChange : IEquatable<TimelineChange> {
        /// <summary>
        /// Reset the vector to the given items (may replace entirely).
        /// </summary>
        public record Reset(
            TimelineItem[]
            Items
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Append items at the end of the vector.
        /// </summary>
        public record Append(
            TimelineItem[]
            Items
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Remove all items from the vector.
        /// </summary>
        public record Clear(
        ) : TimelineChange {
            
            
        }
        
        /// <summary>
        /// Insert an item at the front of the vector.
        /// </summary>
        public record PushFront(
            TimelineItem
            Item
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Insert an item at the back of the vector.
        /// </summary>
        public record PushBack(
            TimelineItem
            Item
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Remove the first item.
        /// </summary>
        public record PopFront(
        ) : TimelineChange {
            
            
        }
        
        /// <summary>
        /// Remove the last item.
        /// </summary>
        public record PopBack(
        ) : TimelineChange {
            
            
        }
        
        /// <summary>
        /// Insert an item at the given position.
        /// </summary>
        public record Insert(
            uint
            Index,
            TimelineItem
            Item
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Replace the item at the given position.
        /// </summary>
        public record Set(
            uint
            Index,
            TimelineItem
            Item
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Remove the item at the given position.
        /// </summary>
        public record Remove(
            uint
            Index
        ) : TimelineChange {
            
        }
        
        /// <summary>
        /// Truncate the vector to the given length.
        /// </summary>
        public record Truncate(
            uint
            Length
        ) : TimelineChange {
            
        }
        
    }
}

// Plain stand-in of the editor's cursor image gate: the packs of cursor images (blank placeholders of their size, or the
// imported file), their hotspots, and the cursor the selected media show along the timeline.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.CursorImage;

namespace EditorHost
{
    public class EditorCursorImages : ICursorImageGate
    {
        public const string BaseCursor = "Arrow";
        private const string CustomPrefix = "Custom";
        private readonly object _lock = new object();
        private readonly Dictionary<CursorImagePackType, Dictionary<string, CursorImageSource>> _packs =
            new Dictionary<CursorImagePackType, Dictionary<string, CursorImageSource>>
            {
                [CursorImagePackType.Windows] = Pack("Arrow", "Hand", "IBeam", "Wait"),
                [CursorImagePackType.Mac] = Pack("MacArrow", "MacHand", "MacIBeam"),
                [CursorImagePackType.Recorded] = Pack(),
                [CursorImagePackType.Custom] = Pack()
            };
        private readonly Dictionary<string, (double X, double Y)> _hotspots = new Dictionary<string, (double, double)>();
        private int _customCursorCount;

        public bool MediaWithCursorSelected { get; set; }
        /// <summary>The cursor shown where no keyframe comes before the playhead.</summary>
        public string BaseCursorId { get; private set; } = BaseCursor;
        public CursorImageReplacementType ReplacementType { get; private set; }
        /// <summary>Cursor image keyframes: from that time on the media show that cursor.</summary>
        public SortedDictionary<long, string> Keyframes { get; } = new SortedDictionary<long, string>();
        public long Playhead { get; private set; }

        /// <summary>Raised after each change the editor shows in the panel.</summary>
        public event EventHandler Changed;

        private static Dictionary<string, CursorImageSource> Pack(params string[] names) =>
            names.ToDictionary(name => name, name => new CursorImageSource(32, 32));

        /// <summary>The cursors recorded with the selected media.</summary>
        public void SetRecordedCursors(IEnumerable<string> names)
        {
            lock (_lock)
            {
                _packs[CursorImagePackType.Recorded] = Pack(names.ToArray());
            }
        }

        public void MovePlayhead(long time)
        {
            Playhead = time;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public Dictionary<string, CursorImageSource> GetCursorImageSources(CursorImagePackType imagePackType)
        {
            lock (_lock)
            {
                return new Dictionary<string, CursorImageSource>(_packs[imagePackType]);
            }
        }

        private CursorImageSource Find(string cursorName)
        {
            lock (_lock)
            {
                return _packs.Values.Select(pack => pack.TryGetValue(cursorName ?? string.Empty, out var image) ? image : null).FirstOrDefault(image => image != null);
            }
        }

        public (double X, double Y) GetCursorHotspotPosition(string cursorName) =>
            _hotspots.TryGetValue(cursorName ?? string.Empty, out var hotspot) ? hotspot : (0, 0);

        /// <summary>Keeps the hotspot on the image: it is clamped to the image's size. Unknown cursors are left alone.</summary>
        public void MoveCursorHotspot(string cursorName, double x, double y, bool persistToDisk)
        {
            var image = Find(cursorName);
            if (image == null)
            {
                return;
            }
            _hotspots[cursorName] = (Math.Clamp(x, 0, image.PixelWidth), Math.Clamp(y, 0, image.PixelHeight));
        }

        public string AddCustomCursor(string imageFilePath, int pixelWidth, int pixelHeight)
        {
            var name = CustomPrefix + ++_customCursorCount;
            lock (_lock)
            {
                _packs[CursorImagePackType.Custom][name] = new CursorImageSource(pixelWidth, pixelHeight, imageFilePath);
            }
            Changed?.Invoke(this, EventArgs.Empty);
            return name;
        }

        /// <summary>Removes an imported cursor; where the media showed it, they show the base cursor again.</summary>
        public bool RemoveCustomCursor(string cursorName)
        {
            lock (_lock)
            {
                if (!_packs[CursorImagePackType.Custom].Remove(cursorName ?? string.Empty))
                {
                    return false;
                }
            }
            _hotspots.Remove(cursorName);
            if (BaseCursorId == cursorName)
            {
                BaseCursorId = BaseCursor;
            }
            foreach (var time in Keyframes.Where(k => k.Value == cursorName).Select(k => k.Key).ToList())
            {
                Keyframes[time] = BaseCursor;
            }
            Changed?.Invoke(this, EventArgs.Empty);
            return true;
        }

        private long? KeyframeAtPlayhead => Keyframes.Keys.Where(time => time <= Playhead).Select(time => (long?)time).LastOrDefault();

        public string GetCursorImageId() => KeyframeAtPlayhead is long time ? Keyframes[time] : BaseCursorId;

        public void ChangeCursorImage(string cursorImageId)
        {
            if (KeyframeAtPlayhead is long time)
            {
                Keyframes[time] = cursorImageId;
            }
            else
            {
                BaseCursorId = cursorImageId;
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void SetCursorImageReplacementType(CursorImageReplacementType replacementType)
        {
            ReplacementType = replacementType;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public bool CanChangeCursorImage() => MediaWithCursorSelected;

        public bool CanMovePlayheadToNextImage(bool goToPreviousKeyframe) =>
            goToPreviousKeyframe ? Keyframes.Keys.Any(time => time < Playhead) : Keyframes.Keys.Any(time => time > Playhead);

        public void MovePlayheadToNextImage(bool goToPreviousImage)
        {
            if (CanMovePlayheadToNextImage(goToPreviousImage))
            {
                MovePlayhead(goToPreviousImage ? Keyframes.Keys.Last(time => time < Playhead) : Keyframes.Keys.First(time => time > Playhead));
            }
        }

        public bool IsPlayheadOverKeyframe() => Keyframes.ContainsKey(Playhead);

        public bool CanAddOrRemoveKeyframe() => MediaWithCursorSelected && ReplacementType == CursorImageReplacementType.Replace;

        /// <summary>A new keyframe at the playhead keeps the cursor shown there until another is chosen.</summary>
        public void AddKeyframe()
        {
            if (CanAddOrRemoveKeyframe())
            {
                Keyframes[Playhead] = GetCursorImageId();
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RemoveKeyframe()
        {
            if (CanAddOrRemoveKeyframe() && Keyframes.Remove(Playhead))
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

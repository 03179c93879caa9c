// Stand-in for the maker's callout data (WPFCommonFiles.DataTypes, WPFCommonFiles.Annotations): the shapes, styles and
// line ends of the callouts, their files, the editor's strings for them, and which properties make up a colour.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Annotations;

namespace WPFCommonFiles.DataTypes
{
    public enum RemixCalloutFillStyle
    {
        Solid,
        Gradient
    }

    public enum RemixCalloutStrokeStyle
    {
        Solid, Dotted, Dashed, DashDot, DashDotDot,
        Straight, Rounded, Rough, HandDrawn, Pencil
    }

    public enum RemixLineEnds
    {
        NoEnds, Start, End, Both, ArrowEnd, BarbedArrowEnd, BarbEnd, SolidArrowEnd
    }

    /// <summary>The style of a line, which decides the stroke styles and ends it offers.</summary>
    public enum CalloutStyle
    {
        Basic, Modern, Urban, Bold, Abstract
    }

    public static class CalloutConverter
    {
        public const string RemixEllipse = "Ellipse";
        public const string RemixStar = "Star";
        public const string RemixRectangle = "Rectangle";
        public const string RemixOctagon = "Octagon";
        public const string RemixTriangle = "Triangle";
        public const string RemixSpeechBubble1 = "SpeechBubble1";
        public const string RemixSpeechBubble2 = "SpeechBubble2";
        public const string RemixThoughtBubble1 = "ThoughtBubble1";
        public const string RemixThoughtBubble2 = "ThoughtBubble2";
        public const string RemixTextArrow1 = "TextArrow1";
        public const string RemixTextArrow2 = "TextArrow2";
        public const string RemixTextRectangle = "TextRectangle";

        /// <summary>The file of each remix shape.</summary>
        public static Dictionary<string, string> RemixCalloutShapeToFileMap { get; } = new[]
        {
            RemixEllipse, RemixStar, RemixRectangle, RemixOctagon, RemixTriangle, RemixSpeechBubble1, RemixSpeechBubble2,
            RemixThoughtBubble1, RemixThoughtBubble2, RemixTextArrow1, RemixTextArrow2, RemixTextRectangle
        }.ToDictionary(shape => shape, shape => "remix-" + shape.ToLowerInvariant());

        public static Dictionary<string, string> RemixCalloutFileToShapeMap { get; } =
            RemixCalloutShapeToFileMap.ToDictionary(pair => pair.Value, pair => pair.Key);

        /// <summary>The style of each keystroke callout file.</summary>
        public static Dictionary<string, KeystrokeStyle> FilenametoKeystyleMap { get; } =
            Enum.GetValues<KeystrokeStyle>().Where(style => style != KeystrokeStyle.None)
                .ToDictionary(style => "keystroke-" + style.ToString().ToLowerInvariant(), style => style);

        /// <summary>The shape shown for each keystroke callout file.</summary>
        public static Dictionary<string, string> LegacyCalloutFileToShapeMap { get; } =
            FilenametoKeystyleMap.ToDictionary(pair => pair.Key, pair => pair.Value.ToString());

        public static Dictionary<string, string> LegacyCalloutShapeToFileMap { get; } =
            LegacyCalloutFileToShapeMap.ToDictionary(pair => pair.Value, pair => pair.Key);

        public static string FillStyleToString(RemixCalloutFillStyle style) => ToEditorString(style);

        public static RemixCalloutFillStyle StringToFillStyle(string style) => FromEditorString<RemixCalloutFillStyle>(style);

        public static string StrokeStyleToString(RemixCalloutStrokeStyle style) => ToEditorString(style);

        public static RemixCalloutStrokeStyle StringToStrokeStyle(string style) => FromEditorString<RemixCalloutStrokeStyle>(style);

        public static string LineEndToString(RemixLineEnds lineEnd) => ToEditorString(lineEnd);

        public static RemixLineEnds StringToLineEnd(string lineEnd) => FromEditorString<RemixLineEnds>(lineEnd);

        /// <summary>The editor names a style by its lower-case name.</summary>
        private static string ToEditorString<T>(T value) where T : struct, Enum => value.ToString().ToLowerInvariant();

        /// <summary>A name the editor does not know gives the first style.</summary>
        private static T FromEditorString<T>(string value) where T : struct, Enum =>
            Enum.TryParse(value, true, out T parsed) ? parsed : default(T);
    }

    public static class AnnotationComponentData
    {
        public static List<PropertyType> BorderColorProperties => new List<PropertyType>
        {
            PropertyType.PropBorderColorReg, PropertyType.PropBorderColorGreen, PropertyType.PropBorderColorBlue, PropertyType.PropBorderColorAlpha
        };
    }

    public static class RemixLineData
    {
        /// <summary>A line's colour is its border colour.</summary>
        public static List<PropertyType> ColorPropertyTypes => AnnotationComponentData.BorderColorProperties;

        /// <summary>The stroke style and both ends.</summary>
        public static List<PropertyType> StylePropertyTypes => new List<PropertyType>
        {
            PropertyType.CalloutArrowXrayRecordedSplineShape,
            PropertyType.CalloutArrowXrayRecordedSplineLineEndLeft,
            PropertyType.CalloutArrowXrayRecordedSplineLineEndRight
        };
    }

    /// <summary>The stroke styles and ends that a line of a style offers; a style the editor does not know offers none.</summary>
    public static class RemixLineDataIntersectionResolver
    {
        private static readonly Dictionary<CalloutStyle, RemixCalloutStrokeStyle[]> StrokeStyles = new Dictionary<CalloutStyle, RemixCalloutStrokeStyle[]>
        {
            [CalloutStyle.Basic] = new[] { RemixCalloutStrokeStyle.Solid, RemixCalloutStrokeStyle.Dotted, RemixCalloutStrokeStyle.Dashed },
            [CalloutStyle.Modern] = new[] { RemixCalloutStrokeStyle.Solid, RemixCalloutStrokeStyle.Dotted, RemixCalloutStrokeStyle.Dashed },
            [CalloutStyle.Urban] = new[] { RemixCalloutStrokeStyle.Solid, RemixCalloutStrokeStyle.Dotted, RemixCalloutStrokeStyle.Dashed },
            [CalloutStyle.Bold] = new[] { RemixCalloutStrokeStyle.Solid, RemixCalloutStrokeStyle.Dotted, RemixCalloutStrokeStyle.DashDot },
            [CalloutStyle.Abstract] = new[] { RemixCalloutStrokeStyle.Solid, RemixCalloutStrokeStyle.Dotted, RemixCalloutStrokeStyle.DashDotDot }
        };

        private static readonly Dictionary<CalloutStyle, RemixLineEnds[]> LineEnds = new Dictionary<CalloutStyle, RemixLineEnds[]>
        {
            [CalloutStyle.Basic] = new[] { RemixLineEnds.NoEnds, RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.Both, RemixLineEnds.ArrowEnd },
            [CalloutStyle.Modern] = new[] { RemixLineEnds.NoEnds, RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.Both, RemixLineEnds.ArrowEnd },
            [CalloutStyle.Urban] = new[] { RemixLineEnds.NoEnds, RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.Both, RemixLineEnds.BarbedArrowEnd },
            [CalloutStyle.Bold] = new[] { RemixLineEnds.NoEnds, RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.SolidArrowEnd },
            [CalloutStyle.Abstract] = new[] { RemixLineEnds.NoEnds, RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.ArrowEnd, RemixLineEnds.BarbEnd }
        };

        public static IEnumerable<RemixCalloutStrokeStyle> GetAvailableRemixStrokeStyles(string style) => ForStyle(StrokeStyles, style);

        public static IEnumerable<RemixLineEnds> GetAvailableRemixLineEnds(string style) => ForStyle(LineEnds, style);

        private static IEnumerable<T> ForStyle<T>(Dictionary<CalloutStyle, T[]> table, string style) =>
            Enum.TryParse(style, true, out CalloutStyle calloutStyle) && table.TryGetValue(calloutStyle, out var values) ? values : Enumerable.Empty<T>();
    }
}

namespace WPFCommonFiles.Annotations
{
    /// <summary>A callout file and the kind of callout it makes.</summary>
    public class AnnotationFile
    {
        public string FileName { get; set; }
        public string Type { get; set; }
    }

    public static class AnnotationCollections
    {
        /// <summary>The keystroke callout files: one for each keystroke style.</summary>
        public static IEnumerable<AnnotationFile> KeystrokeCallouts { get; } = WPFCommonFiles.DataTypes.CalloutConverter.FilenametoKeystyleMap.Keys
            .Select(file => new AnnotationFile { FileName = file, Type = "keystroke" }).ToList();
    }
}

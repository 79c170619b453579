#pragma warning disable
#nullable enable
namespace Configurator.LayoutServices
{
    [global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    public static partial class LayoutCloner
    {
        private static global::Configurator.LayoutModels.Tab MapToTab(global::Configurator.LayoutModels.Tab source)
        {
            var target = new global::Configurator.LayoutModels.Tab();
            target.Name = source.Name;
            target.LocalizationKey = source.LocalizationKey;
            target.VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta;
            target.VisibilityDependOnValues = source.VisibilityDependOnValues;
            target.DependenceName = source.DependenceName;
            target.VisibilityDependOn = source.VisibilityDependOn;
            if (source.NotEmptyDependentItems != null) target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems);
            else target.NotEmptyDependentItems = null;
            target.VisibilityDependOnId = source.VisibilityDependOnId;
            target.InvisibilityDependOnValues = source.InvisibilityDependOnValues;
            target.DisableOnValues = source.DisableOnValues;
            target.IsHidden = source.IsHidden;
            target.DependsOnList = source.DependsOnList;
            if (source.DependsOnIdsStr != null) target.DependsOnIdsStr = (string[])source.DependsOnIdsStr.Clone();
            else target.DependsOnIdsStr = null;
            target.IsDisabled = source.IsDisabled;
            if (source.DependsOnIds != null) target.DependsOnIds = (int[])source.DependsOnIds.Clone();
            else target.DependsOnIds = null;
            if (source.ExpressionTree is not null) target.ExpressionTree = CloneLogicNode(source.ExpressionTree);
            else target.ExpressionTree = null;
            if (source.DisabledTooltip is not null) target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
            else target.DisabledTooltip = null;
            target.GoToTooltip = source.GoToTooltip;
            target.VisibilityDependOnMask = source.VisibilityDependOnMask;
            ((global::Configurator.LayoutModels.Segment)target).Index = ((global::Configurator.LayoutModels.Segment)source).Index;
            if (((global::Configurator.LayoutModels.Segment)source).Component is not null) ((global::Configurator.LayoutModels.Segment)target).Component = CloneComponent(((global::Configurator.LayoutModels.Segment)source).Component);
            else ((global::Configurator.LayoutModels.Segment)target).Component = null;
            if (((global::Configurator.LayoutModels.Segment)source).GroupBox is not null) ((global::Configurator.LayoutModels.Segment)target).GroupBox = MapToGroupBox(((global::Configurator.LayoutModels.Segment)source).GroupBox);
            else ((global::Configurator.LayoutModels.Segment)target).GroupBox = null;
            if (((global::Configurator.LayoutModels.Segment)source).Modal is not null) ((global::Configurator.LayoutModels.Segment)target).Modal = MapToModal(((global::Configurator.LayoutModels.Segment)source).Modal);
            else ((global::Configurator.LayoutModels.Segment)target).Modal = null;
            if (((global::Configurator.LayoutModels.Segment)source).EcoCalculator is not null) ((global::Configurator.LayoutModels.Segment)target).EcoCalculator = MapToEcoCalculator(((global::Configurator.LayoutModels.Segment)source).EcoCalculator);
            else ((global::Configurator.LayoutModels.Segment)target).EcoCalculator = null;
            if (((global::Configurator.LayoutModels.Segment)source).Schedule is not null) ((global::Configurator.LayoutModels.Segment)target).Schedule = MapToSchedule(((global::Configurator.LayoutModels.Segment)source).Schedule);
            else ((global::Configurator.LayoutModels.Segment)target).Schedule = null;
            if (((global::Configurator.LayoutModels.Segment)source).PasswordBox is not null) ((global::Configurator.LayoutModels.Segment)target).PasswordBox = MapToPasswordBox(((global::Configurator.LayoutModels.Segment)source).PasswordBox);
            else ((global::Configurator.LayoutModels.Segment)target).PasswordBox = null;
            if (((global::Configurator.LayoutModels.Segment)source).RangeSlider is not null) ((global::Configurator.LayoutModels.Segment)target).RangeSlider = MapToRangeSlider(((global::Configurator.LayoutModels.Segment)source).RangeSlider);
            else ((global::Configurator.LayoutModels.Segment)target).RangeSlider = null;
            if (((global::Configurator.LayoutModels.Segment)source).LlsCalibration is not null) ((global::Configurator.LayoutModels.Segment)target).LlsCalibration = MapToLlsCalibration(((global::Configurator.LayoutModels.Segment)source).LlsCalibration);
            else ((global::Configurator.LayoutModels.Segment)target).LlsCalibration = null;
            if (((global::Configurator.LayoutModels.Segment)source).BluetoothView is not null) ((global::Configurator.LayoutModels.Segment)target).BluetoothView = MapToBluetoothView(((global::Configurator.LayoutModels.Segment)source).BluetoothView);
            else ((global::Configurator.LayoutModels.Segment)target).BluetoothView = null;
            if (((global::Configurator.LayoutModels.Segment)source).IoItem is not null) ((global::Configurator.LayoutModels.Segment)target).IoItem = MapToIoItem(((global::Configurator.LayoutModels.Segment)source).IoItem);
            else ((global::Configurator.LayoutModels.Segment)target).IoItem = null;
            if (((global::Configurator.LayoutModels.Segment)source).CanItem is not null) ((global::Configurator.LayoutModels.Segment)target).CanItem = MapToCanItem(((global::Configurator.LayoutModels.Segment)source).CanItem);
            else ((global::Configurator.LayoutModels.Segment)target).CanItem = null;
            if (((global::Configurator.LayoutModels.Segment)source).Table is not null) ((global::Configurator.LayoutModels.Segment)target).Table = MapToTableControl(((global::Configurator.LayoutModels.Segment)source).Table);
            else ((global::Configurator.LayoutModels.Segment)target).Table = null;
            if (((global::Configurator.LayoutModels.Segment)source).LinkBox is not null) ((global::Configurator.LayoutModels.Segment)target).LinkBox = MapToLinkBox(((global::Configurator.LayoutModels.Segment)source).LinkBox);
            else ((global::Configurator.LayoutModels.Segment)target).LinkBox = null;
            if (((global::Configurator.LayoutModels.Segment)source).Label is not null) ((global::Configurator.LayoutModels.Segment)target).Label = MapToLabel(((global::Configurator.LayoutModels.Segment)source).Label);
            else ((global::Configurator.LayoutModels.Segment)target).Label = null;
            if (((global::Configurator.LayoutModels.Segment)source).ManualGeofence is not null) ((global::Configurator.LayoutModels.Segment)target).ManualGeofence = CloneManualGeofence(((global::Configurator.LayoutModels.Segment)source).ManualGeofence);
            else ((global::Configurator.LayoutModels.Segment)target).ManualGeofence = null;
            if (((global::Configurator.LayoutModels.Segment)source).Button is not null) ((global::Configurator.LayoutModels.Segment)target).Button = MapToButton(((global::Configurator.LayoutModels.Segment)source).Button);
            else ((global::Configurator.LayoutModels.Segment)target).Button = null;
            if (((global::Configurator.LayoutModels.Segment)source).UIWidget is not null) ((global::Configurator.LayoutModels.Segment)target).UIWidget = MapToUIWidget(((global::Configurator.LayoutModels.Segment)source).UIWidget);
            else ((global::Configurator.LayoutModels.Segment)target).UIWidget = null;
            if (((global::Configurator.LayoutModels.Segment)source).CustomScenario is not null) ((global::Configurator.LayoutModels.Segment)target).CustomScenario = MapToCustomScenario(((global::Configurator.LayoutModels.Segment)source).CustomScenario);
            else ((global::Configurator.LayoutModels.Segment)target).CustomScenario = null;
            if (((global::Configurator.LayoutModels.Segment)source).GenericTable is not null) ((global::Configurator.LayoutModels.Segment)target).GenericTable = MapToGenericTable(((global::Configurator.LayoutModels.Segment)source).GenericTable);
            else ((global::Configurator.LayoutModels.Segment)target).GenericTable = null;
            if (((global::Configurator.LayoutModels.Segment)source).Tabs is not null) ((global::Configurator.LayoutModels.Segment)target).Tabs = MapToTabs(((global::Configurator.LayoutModels.Segment)source).Tabs);
            else ((global::Configurator.LayoutModels.Segment)target).Tabs = null;
            if (((global::Configurator.LayoutModels.Segment)source).InlineComponents is not null) ((global::Configurator.LayoutModels.Segment)target).InlineComponents = Clone(((global::Configurator.LayoutModels.Segment)source).InlineComponents);
            else ((global::Configurator.LayoutModels.Segment)target).InlineComponents = null;
            if (((global::Configurator.LayoutModels.Segment)source).Weekdays != null) ((global::Configurator.LayoutModels.Segment)target).Weekdays = MapToListOfWeekday(((global::Configurator.LayoutModels.Segment)source).Weekdays);
            else ((global::Configurator.LayoutModels.Segment)target).Weekdays = null;
            return target;
        }

        private static global::System.Collections.Generic.List<global::Configurator.LayoutModels.Tab> MapToListOfTab(global::System.Collections.Generic.IReadOnlyCollection<global::Configurator.LayoutModels.Tab> source)
        {
            var target = new global::System.Collections.Generic.List<global::Configurator.LayoutModels.Tab>(source.Count);
            foreach (var item in source)
            {
                target.Add(MapToTab(item));
            }

            return target;
        }

        private static global::Configurator.LayoutModels.Geofence.Coordinate MapToCoordinate(global::Configurator.LayoutModels.Geofence.Coordinate source) => new(source.Longitude, source.Latitude);

        private static global::Configurator.LayoutModels.Geofence.Coordinate[] MapToCoordinateArray(global::Configurator.LayoutModels.Geofence.Coordinate[] source)
        {
            var target = new global::Configurator.LayoutModels.Geofence.Coordinate[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                target[i] = MapToCoordinate(source[i]);
            }

            return target;
        }

        private static global::Configurator.LayoutModels.CustomTable.CustomTable MapToCustomTable(global::Configurator.LayoutModels.CustomTable.CustomTable source)
        {
            return new global::Configurator.LayoutModels.CustomTable.CustomTable
            {
                Name = source.Name,
                Type = source.Type,
                Rows = MapToListOfRow(source.Rows),
                NoPresets = source.NoPresets,
            };
        }

        private static global::Configurator.LayoutModels.Search.PathItem MapToPathItem(global::Configurator.LayoutModels.Search.PathItem source)
        {
            var target = new global::Configurator.LayoutModels.Search.PathItem
            {
                Id = source.Id,
                Index = source.Index,
            };
            ((global::Configurator.LayoutModels.Localization.Localized)target).LocalizationKey = ((global::Configurator.LayoutModels.Localization.Localized)source).LocalizationKey;
            ((global::Configurator.LayoutModels.Localization.Localized)target).Name = ((global::Configurator.LayoutModels.Localization.Localized)source).Name;
            ((global::Configurator.LayoutModels.Localization.Localized)target).Description = ((global::Configurator.LayoutModels.Localization.Localized)source).Description;
            ((global::Configurator.LayoutModels.Localization.Localized)target).Tooltip = ((global::Configurator.LayoutModels.Localization.Localized)source).Tooltip;
            return target;
        }

        private static global::Configurator.LayoutModels.Geofence.Table.GeozoneAttribute MapToGeozoneAttribute(global::Configurator.LayoutModels.Geofence.Table.GeozoneAttribute source)
        {
            return new global::Configurator.LayoutModels.Geofence.Table.GeozoneAttribute(source.Name, source.Value);
        }

        private static global::System.Collections.Generic.Dictionary<string, string> MapToDictionaryOfStringAndString(global::System.Collections.Generic.IReadOnlyDictionary<string, string> source)
        {
            var target = new global::System.Collections.Generic.Dictionary<string, string>(source.Count);
            foreach (var item in source)
            {
                target[item.Key] = item.Value is null ? null : item.Value;
            }

            return target;
        }

        private static global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters MapToWeightParameters(global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters source)
        {
            return new global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters
            {
                Id = source.Id,
                Default = source.Default,
                Min = source.Min,
                Max = source.Max,
                Increment = source.Increment,
            };
        }

        private static global::Configurator.LayoutModels.EcoCalculatorModels.PowerParameter MapToPowerParameter(global::Configurator.LayoutModels.EcoCalculatorModels.PowerParameter source)
        {
            return new global::Configurator.LayoutModels.EcoCalculatorModels.PowerParameter
            {
                Id = ((global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters)source).Id,
                Default = ((global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters)source).Default,
                Min = ((global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters)source).Min,
                Max = ((global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters)source).Max,
                Increment = ((global::Configurator.LayoutModels.EcoCalculatorModels.WeightParameters)source).Increment,
            };
        }

        private static global::Configurator.LayoutModels.Lls.LlsMeasurement MapToLlsMeasurement(global::Configurator.LayoutModels.Lls.LlsMeasurement source)
        {
            return new global::Configurator.LayoutModels.Lls.LlsMeasurement
            {
                UserValue = source.UserValue,
                DeviceValue = source.DeviceValue,
            };
        }

        private static global::System.Collections.Generic.Dictionary<int, global::Configurator.LayoutModels.Lls.LlsMeasurement> MapToDictionaryOfInt32AndLlsMeasurement(global::System.Collections.Generic.IReadOnlyDictionary<int, global::Configurator.LayoutModels.Lls.LlsMeasurement> source)
        {
            var target = new global::System.Collections.Generic.Dictionary<int, global::Configurator.LayoutModels.Lls.LlsMeasurement>(source.Count);
            foreach (var item in source)
            {
                target[item.Key] = MapToLlsMeasurement(item.Value);
            }

            return target;
        }

        private static global::Configurator.LayoutModels.Lls.LlsCoefficients MapToLlsCoefficients(global::Configurator.LayoutModels.Lls.LlsCoefficients source)
        {
            return new global::Configurator.LayoutModels.Lls.LlsCoefficients
            {
                A0Coefficient = source.A0Coefficient,
                A1Coefficient = source.A1Coefficient,
                A2Coefficient = source.A2Coefficient,
                A3Coefficient = source.A3Coefficient,
            };
        }

        private static global::Configurator.LayoutModels.Lls.LlsSensor MapToLlsSensor(global::Configurator.LayoutModels.Lls.LlsSensor source) => new(source.Id, source.Name);

        private static global::System.Collections.Generic.List<global::Configurator.LayoutModels.Lls.LlsSensor> MapToListOfLlsSensor(global::System.Collections.Generic.IReadOnlyCollection<global::Configurator.LayoutModels.Lls.LlsSensor> source)
        {
            var target = new global::System.Collections.Generic.List<global::Configurator.LayoutModels.Lls.LlsSensor>(source.Count);
            foreach (var item in source)
            {
                target.Add(MapToLlsSensor(item));
            }

            return target;
        }
    }
}

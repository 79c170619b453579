/*
 * Pairs an alert type with a paragraph body for client notifications.
 */
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.FELayout;

namespace Configurator.Messaging.Models;

public record RichTextNotification(AlertType Type, FEParagraph Body);

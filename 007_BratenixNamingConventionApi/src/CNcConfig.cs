/*
 * Keeps a configuration of lists, name parts and naming conventions in three in-memory collections
 * and moves it to and from an XML document whose Config root has Lists, NameParts and
 * NamingConventions sections. Loading replaces FXmlDocument, then clears and rebuilds each
 * collection from its section with every entry marked unchanged. Saving reloads the XML base. For
 * each collection with changes whose CanSave passes, it replays added, modified and deleted
 * entries onto matching elements, marks survivors unchanged and drops deleted entries from memory.
 * Name parts refer to lists and naming conventions refer to name parts, so a list or name part
 * still referenced is reported instead of deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
  /// <summary>
  /// Exposed to COM under a fixed Guid and ProgId. With ClassInterfaceType.None no class interface
  /// is generated, so COM clients reach the object only through INcConfig, its default interface.
  /// </summary>
  [Guid("7B8A1E96-AD13-4DC0-B0CC-6721955CB359")]
  [ProgId("Bratenix.NamingConvention.Api.CNcConfig")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(INcConfig))]
  [ComVisible(true)]
  public sealed class CNcConfig : CNcEntityBase, INcConfig
  {
    #region implementation

    #region private

    #region strings

    #endregion

    #region variables

    /// <summary>
    /// Naming conventions collection, created once in the constructor. Each entry's
    /// NamingConventionNameParts point at name parts by NamePartId, and NamePartInUse consults them
    /// before a name part deletion is written.
    /// </summary>
    private readonly INcConfigNamingConventions FConfigNamingConventions;

    /// <summary>
    /// Name parts collection. Each name part's NamePartList entries carry a ListId and an optional
    /// parent list and item value, which ListInUse and ListItemInUse consult.
    /// </summary>
    private readonly INcConfigNameParts FConfigNameParts;

    /// <summary>
    /// Lists collection. Its entries are the targets that name parts refer to, and it is the first
    /// section that each load and each save processes.
    /// </summary>
    private readonly INcConfigLists FConfigLists;

    /// <summary>
    /// The document currently worked on. Every load and every save replaces it, and the three
    /// Save...ChangesToXmlDocument methods edit it in place. It starts null, so GetXmlString needs
    /// a load or save first.
    /// </summary>
    private XmlDocument FXmlDocument;

    /// <summary>
    /// Text last passed to LoadFromString or produced by SaveToString. LoadFromString compares the
    /// incoming string with it to skip an identical reload. The file methods leave it alone, and
    /// the constructor does not set it.
    /// </summary>
    private String FXmlString;

    /// <summary>
    /// Path last used by LoadFromFile or SaveToFile, starting as empty text. LoadFromFile skips
    /// reloading when it gets the same path and AOpenSameAgain is false.
    /// </summary>
    private String FXmlFileName;
    
    #endregion

    #region properties

    #endregion

    #region methods

    /// <summary>
    /// Builds the skeleton that loads and saves rely on: an XML declaration with version 1.0 and
    /// utf-8 encoding, then a Config root holding empty Lists, NameParts and NamingConventions
    /// elements. The save methods find their parents by the absolute paths /Config/Lists,
    /// /Config/NameParts and /Config/NamingConventions, so this shape lets added entries be
    /// appended to a new document. xmlDoc must be empty, because a document cannot take a second
    /// root element.
    /// </summary>
    private void CreateEmptyXml(ref XmlDocument xmlDoc)
    {
      XmlNode xmlElement;

      xmlElement = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);

      xmlDoc.AppendChild(xmlElement);

      XmlNode xmlConfig = xmlDoc.CreateElement("Config");

      xmlDoc.AppendChild(xmlConfig);

      XmlNode xmlLists = xmlDoc.CreateElement("Lists");

      xmlConfig.AppendChild(xmlLists);

      XmlNode xmlNameParts = xmlDoc.CreateElement("NameParts");

      xmlConfig.AppendChild(xmlNameParts);

      XmlNode xmlNamingConventions = xmlDoc.CreateElement("NamingConventions");

      xmlConfig.AppendChild(xmlNamingConventions);
    }

    /// <summary>
    /// Reports whether a list is still referenced. It scans each name part not marked ctDeleted and
    /// looks in its NamePartList items, via FindById with the list's Id; a found entry that is not
    /// itself ctDeleted means in use. Deleted name parts are skipped, so deleting a name part
    /// together with the list it uses lets the list deletion through in the same save. An empty
    /// name parts collection gives false.
    /// </summary>
    public Boolean ListInUse(INcList AList)
    {
      foreach (CNcNamePart lNamePart in FConfigNameParts.Items)
      {
        if (lNamePart.ChangeType != NcChangeType.ctDeleted)
        {
          INcNamePartList lNamePartList = (lNamePart.Items as CNcNamePartLists).FindById((AList as CNcList).Id);

          if (lNamePartList != null)
          {
            if (lNamePartList.ChangeType != NcChangeType.ctDeleted)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Replays in-memory list changes onto the Lists section of xmlDoc. A deleted list is removed
    /// by Id unless ListInUse holds, and an added list is written whole. Any other list, modified
    /// or not, must already have a List element, found by Id, into which its item changes are
    /// merged; items are matched by InitialValue against the stored Value text. Entries are reset
    /// to ctNoChange only while no failure has occurred. Deleted entries leave memory only after
    /// the whole pass succeeds, so uncommitted entries keep their change state for a later save.
    /// </summary>
    private Boolean SaveConfigListsChangesToXmlDocument(ref XmlDocument xmlDoc, ref String AMessage)
    {
      Boolean lResult = true;

      try
      {
        // Null when the document has no /Config/Lists element. The added-list and existing-list
        // branches then throw, and the catch below reports it.
        XmlNode xmlConfigListsElement = xmlDoc.DocumentElement.SelectSingleNode("/Config/Lists");

        foreach (CNcList lList in FConfigLists.Items)
        {
          // A deleted list is kept, both in the XML and in memory, while any name part still
          // references it. Its ChangeType stays deleted, and the failed save skips the final sweep
          // below, so it stays in memory for a later save.
          if (lList.ChangeType == NcChangeType.ctDeleted)
          {
            if (ListInUse(lList))
            {
              // Messages accumulate with a ';' after each entry, and the loop goes on, so every
              // blocked list is reported in one pass. lResult stays false, so no later list or
              // item is reset to ctNoChange.
              AMessage = AMessage + Properties.Resources.ListInUsePrompt + lList.Name + ";";

              lResult = false;
            }
            else
            {
              // Scans all List elements by absolute path and removes only the first one whose Id
              // text equals the list's Id. If none matches, the XML stays as it is and no error is
              // raised.
              foreach (XmlNode xmlList in xmlDoc.DocumentElement.SelectNodes("/Config/Lists/List"))
              {
                // String.Compare with two strings is case-sensitive and culture-sensitive, and
                // uses the thread culture set in SetLanguage. A result of 0 means the Ids match.
                if (String.Compare(xmlList.SelectSingleNode("Id").InnerText, lList.Id) == 0)
                {
                  xmlList.ParentNode.RemoveChild(xmlList);

                  break;
                }
              }
            }
          }
          else if (lList.ChangeType == NcChangeType.ctAdded)
          {
            // A new list is written complete: Id, Name and a ListItems element, even when the list
            // has no items, so later saves find ListItems for it.
            XmlNode xmlList = xmlDoc.CreateElement("List");

            xmlConfigListsElement.AppendChild(xmlList);

            XmlNode xmlId = xmlDoc.CreateElement("Id");

            xmlId.AppendChild(xmlDoc.CreateTextNode(lList.Id));

            xmlList.AppendChild(xmlId);

            XmlNode xmlName = xmlDoc.CreateElement("Name");

            xmlName.AppendChild(xmlDoc.CreateTextNode(lList.Name));

            xmlList.AppendChild(xmlName);

            XmlNode xmlListItems = xmlDoc.CreateElement("ListItems");

            xmlList.AppendChild(xmlListItems);

            if (lList.Items.Count > 0)
            {
              // Items already marked deleted inside a new list are left out of the XML; the final
              // sweep removes them from memory.
              foreach (CNcListItem lListItem in lList.Items)
              {
                if (lListItem.ChangeType == NcChangeType.ctDeleted)
                {
                  continue;
                }

                // Each item element carries Value, Description and Position, with Position as
                // Int32 text (3 becomes "3"). The loader reads back the same three element names.
                XmlNode xmlListItem = xmlDoc.CreateElement("ListItem");

                xmlListItems.AppendChild(xmlListItem);

                XmlNode xmlValue = xmlDoc.CreateElement("Value");

                xmlValue.AppendChild(xmlDoc.CreateTextNode(lListItem.Value));

                xmlListItem.AppendChild(xmlValue);

                XmlNode xmlDescription = xmlDoc.CreateElement("Description");

                xmlDescription.AppendChild(xmlDoc.CreateTextNode(lListItem.Description));

                xmlListItem.AppendChild(xmlDescription);

                XmlNode xmlPosition = xmlDoc.CreateElement("Position");

                xmlPosition.AppendChild(xmlDoc.CreateTextNode(lListItem.Position.ToString()));

                xmlListItem.AppendChild(xmlPosition);

                // Item commit for a new list, done only while lResult is still true. Added or
                // modified items first call SetToModifiedValue, then every non-deleted item
                // becomes ctNoChange.
                if (lResult)
                {
                  if (lListItem.ChangeType != NcChangeType.ctDeleted)

                  {
                    if ((lListItem.ChangeType == NcChangeType.ctAdded) || (lListItem.ChangeType == NcChangeType.ctModified))
                    {
                      lListItem.SetToModifiedValue();
                    }

                    lListItem.ChangeType = NcChangeType.ctNoChange;
                  }
                }
              }
            }
          }
          else
          {
            // Reached by modified lists and also by unchanged lists, which may still hold item
            // changes. The List element is searched by its Id text among the direct children of
            // Lists.
            XmlNode xmlList = null;

            foreach (XmlNode iXmlList in xmlConfigListsElement)
            {
              if (String.Compare(iXmlList.SelectSingleNode("Id").InnerText, lList.Id) == 0)
              {
                xmlList = iXmlList;

                break;
              }
            }

            // Without a List element nothing can be merged. This break ends the whole list loop,
            // so later lists keep their ChangeType and the sweep below is skipped.
            if (xmlList == null)
            {
              AMessage = AMessage + Properties.Resources.FailedFindNodeForListPrompt + lList.Name + ";";

              lResult = false;

              break;
            }
            else
            {
              // The node was found by this same Id, so writing it back leaves it as it was. Name
              // is the field that a list modification actually carries into the XML here.
              if (lList.ChangeType == NcChangeType.ctModified)
              {
                xmlList.SelectSingleNode("Id").InnerText = lList.Id;

                xmlList.SelectSingleNode("Name").InnerText = lList.Name;
              }

              // Update list items

              {
                // Runs for unchanged lists too, because a list's ChangeType says nothing about its
                // items. A List element without ListItems gets an empty one appended, so added
                // items have a parent.
                XmlNode xmlListItems = xmlList.SelectSingleNode("ListItems");
  
                if (xmlListItems == null)
                {
                  xmlListItems = xmlDoc.CreateElement("ListItems");

                  xmlList.AppendChild(xmlListItems);

                  if (xmlListItems == null)
                  {
                    AMessage = AMessage + Properties.Resources.FailedFindAndCreateNodeForListItems + ";";

                    lResult = false;

                    break;
                  }
                }

                foreach (CNcListItem lListItem in lList.Items)
                {
                  // A deleted item is located by comparing its InitialValue with each stored
                  // Value. The first match is removed, and if nothing matches the item is ignored
                  // without error.
                  if (lListItem.ChangeType == NcChangeType.ctDeleted)
                  {
                    foreach (XmlNode xmlListItem in xmlList.SelectNodes("ListItems/ListItem"))
                    {
                      if (String.Compare(xmlListItem.SelectSingleNode("Value").InnerText, lListItem.InitialValue) == 0)
                      {
                        xmlListItem.ParentNode.RemoveChild(xmlListItem);

                        break;
                      }
                    }
                  }
                  else if (lListItem.ChangeType == NcChangeType.ctAdded)
                  {
                    // Added items go to the end of ListItems. Their place in the document does not
                    // matter, because the loader sorts items by Position.
                    XmlNode xmlListItem = xmlDoc.CreateElement("ListItem");

                    xmlListItems.AppendChild(xmlListItem);

                    XmlNode xmlValue = xmlDoc.CreateElement("Value");

                    xmlValue.AppendChild(xmlDoc.CreateTextNode(lListItem.Value));

                    xmlListItem.AppendChild(xmlValue);

                    XmlNode xmlDescription = xmlDoc.CreateElement("Description");

                    xmlDescription.AppendChild(xmlDoc.CreateTextNode(lListItem.Description));

                    xmlListItem.AppendChild(xmlDescription);

                    XmlNode xmlPosition = xmlDoc.CreateElement("Position");

                    xmlPosition.AppendChild(xmlDoc.CreateTextNode(lListItem.Position.ToString()));

                    xmlListItem.AppendChild(xmlPosition);
                  }
                  else if (lListItem.ChangeType == NcChangeType.ctModified)
                  {
                    // A modified item must already be in the XML under its InitialValue. Its
                    // Value, Description and Position are then overwritten, so an item whose value
                    // changed keeps its element.
                    XmlNode xmlListItem = null;

                    foreach (XmlNode iXmlListItem in xmlList.SelectNodes("ListItems/ListItem"))
                    {
                      if (String.Compare(iXmlListItem.SelectSingleNode("Value").InnerText, lListItem.InitialValue) == 0)
                      {
                        xmlListItem = iXmlListItem;

                        break;
                      }
                    }

                    // This break leaves only the item loop. lResult is now false, so the rest of
                    // this list's items and the list itself are not reset. The outer loop still
                    // visits later lists and applies their XML edits without committing them.
                    if (xmlListItem == null)
                    {
                      AMessage = AMessage + Properties.Resources.FailedFindNodeForListItemPrompt + lListItem.InitialValue + ";";

                      lResult = false;

                      break;
                    }
                    else
                    {
                      xmlListItem.SelectSingleNode("Value").InnerText = lListItem.Value;

                      xmlListItem.SelectSingleNode("Description").InnerText = lListItem.Description;

                      XmlNode xmlPosition = xmlListItem.SelectSingleNode("Position");

                      // An item element without Position gets one appended and selected again, so
                      // the assignment below always has a node to write into.
                      if (xmlPosition == null)
                      {
                        XmlNode xmlPositionElement = xmlDoc.CreateElement("Position");

                        xmlPositionElement.AppendChild(xmlDoc.CreateTextNode(lListItem.Position.ToString()));

                        xmlListItem.AppendChild(xmlPositionElement);

                        xmlPosition = xmlListItem.SelectSingleNode("Position");
                      }

                      xmlPosition.InnerText = lListItem.Position.ToString();
                    }
                  }

                  // Per-item commit, with the same rule as for new lists. It happens only while no
                  // failure has been met, and never for deleted items, which the sweep removes.
                  if (lResult)
                  {
                    if (lListItem.ChangeType != NcChangeType.ctDeleted)
                    {
                      if ((lListItem.ChangeType == NcChangeType.ctAdded) || (lListItem.ChangeType == NcChangeType.ctModified))
                      {
                        lListItem.SetToModifiedValue();
                      }

                      lListItem.ChangeType = NcChangeType.ctNoChange;
                    }
                  }
                }
              }
            }
          }

          // Deleted lists keep ctDeleted here so the sweep below can find and remove them.
          if (lResult)
          {
            if (lList.ChangeType != NcChangeType.ctDeleted)
            {
              lList.ChangeType = NcChangeType.ctNoChange;
            }
          }
        }

        // The loop runs backwards so that Remove does not shift indexes that are still to be
        // visited. Deleted items and lists are dropped only after all XML edits succeeded, so the
        // enumerations above were never modified during iteration.
        if (lResult)
        for (Int32 iListPos = FConfigLists.Items.Count - 1; iListPos >= 0; iListPos--)
        { 
          INcList lList = FConfigLists.Items[iListPos];

          if (lList != null)
          {
            if (lList.ChangeType == NcChangeType.ctDeleted)
            {
              FConfigLists.Items.Remove(lList);
            }
            else
            {
              if (lList.Items.Count > 0)
              {
                for (Int32 iListItemPos = lList.Items.Count - 1; iListItemPos >= 0; iListItemPos--)
                {
                  INcListItem lListItem = lList.Items[iListItemPos];

                  if (lListItem != null)
                  {
                    if (lListItem.ChangeType == NcChangeType.ctDeleted)
                    {
                      lList.Items.Remove(lListItem);
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // An exception replaces AMessage instead of appending to it, so messages gathered earlier
        // are lost. XML edits and ChangeType resets made before the exception stay in place.
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "SaveConfigListsChangesToXmlDocument", ex.Message);

        return false;
      }

      return lResult;
    }

    /// <summary>
    /// The same check as ListInUse, one level up. A name part is in use when a naming convention
    /// not marked ctDeleted holds a non-deleted entry that FindById finds for the name part's Id. A
    /// convention deleted in the same edit is already ctDeleted in memory, so it does not block the
    /// name part.
    /// </summary>
    public Boolean NamePartInUse(INcNamePart ANamePart)
    {
      foreach (CNcNamingConvention lNamingConvention in FConfigNamingConventions.Items)
      {
        if (lNamingConvention.ChangeType != NcChangeType.ctDeleted)
        {
          INcNamingConventionNamePart lNamingConventionNamePart = (lNamingConvention.Items as CNcNamingConventionNameParts).FindById((ANamePart as CNcNamePart).Id);

          if (lNamingConventionNamePart != null)
          {
            if (lNamingConventionNamePart.ChangeType != NcChangeType.ctDeleted)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// An item is in use when some NamePartList not marked ctDeleted has the item's parent list as
    /// ParentList (compared with IsSame) and a ParentListItemValue equal to the item's current
    /// Value. For example, a NamePartList with ParentList L and ParentListItemValue A pins item A
    /// of L. Unlike ListInUse, this does not check the owning name part's ChangeType. A null item,
    /// or one without a parent list, gives false.
    /// </summary>
    public Boolean ListItemInUse(INcListItem AListItem)
    {
      if (AListItem != null)
      {
        CNcList lList = (CNcList)AListItem.Parent;

        if (lList != null)
        {
          foreach (CNcNamePart lNamePart in FConfigNameParts.Items)
          {
            foreach (CNcNamePartList lNamePartList in lNamePart.Items)
            {
              if (lNamePartList.ChangeType != NcChangeType.ctDeleted)
              {
                if (lNamePartList.ParentList != null)
                {
                  if (lList.IsSame(lNamePartList.ParentList))
                  {
                    if (String.Compare(AListItem.Value, lNamePartList.ParentListItemValue) == 0)
                    {
                      return true;
                    }
                  }
                }
              }
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Sets the text of the child element named AUpdateNodeName, appending a new element when none
    /// exists. For example, Length 4 on a name part without Length adds
    /// &lt;Length&gt;4&lt;/Length&gt;. The name is used as an XPath relative to AParentNode, so
    /// callers pass plain element names. Any exception overwrites AMessage and returns false.
    /// </summary>
    private Boolean UpdateNode(XmlNode AParentNode, String AUpdateNodeName, String AUpdateNodeValue, ref XmlDocument xmlDoc, ref String AMessage)
    {
      try
      {
        if (AParentNode.SelectSingleNode(AUpdateNodeName) == null)
        {
          XmlNode xmlNode = xmlDoc.CreateElement(AUpdateNodeName);

          xmlNode.AppendChild(xmlDoc.CreateTextNode(AUpdateNodeValue));

          AParentNode.AppendChild(xmlNode);
        }
        else
        {
          AParentNode.SelectSingleNode(AUpdateNodeName).InnerText = AUpdateNodeValue;
        }

        return true;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "UpdateNode", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// The same three-way replay as the lists save, for the NameParts section. A deleted name part
    /// is removed by Id unless NamePartInUse holds. An added one is written with Id, Name, Type,
    /// Length, SequenceStart, SequenceStop, Predefined and its NamePartLists. An existing one is
    /// found by Id and rewritten field by field through UpdateNode. NamePartList children are
    /// matched by ListId, and commit and sweep follow the lists' rules.
    /// </summary>
    private Boolean SaveConfigNamePartsChangesToXmlDocument(ref XmlDocument xmlDoc, ref String AMessage)
    {
      Boolean lResult = true;

      try
      {
        // Null when the document has no /Config/NameParts element. The added and existing branches
        // then throw, and the catch below reports it.
        XmlNode xmlConfigNamePartsElement = xmlDoc.DocumentElement.SelectSingleNode("/Config/NameParts");

        foreach (CNcNamePart lNamePart in FConfigNameParts.Items)
        {
          if (lNamePart.ChangeType == NcChangeType.ctDeleted)
          {
            if (NamePartInUse(lNamePart))
            {
              AMessage = Properties.Resources.NamePartInUsePrompt + lNamePart.Name + ";";

              lResult = false;
            }
            else
            {
              foreach (XmlNode xmlNamePart in xmlDoc.DocumentElement.SelectNodes("/Config/NameParts/NamePart"))
              {
                if (String.Compare(xmlNamePart.SelectSingleNode("Id").InnerText, lNamePart.Id) == 0)
                {
                  xmlNamePart.ParentNode.RemoveChild(xmlNamePart);

                  break;
                }
              }
            }           
          }
          else if (lNamePart.ChangeType == NcChangeType.ctAdded)
          {
            XmlNode xmlNamePart = xmlDoc.CreateElement("NamePart");

            xmlConfigNamePartsElement.AppendChild(xmlNamePart);

            XmlNode xmlId = xmlDoc.CreateElement("Id");

            xmlId.AppendChild(xmlDoc.CreateTextNode(lNamePart.Id));

            xmlNamePart.AppendChild(xmlId);

            XmlNode xmlName = xmlDoc.CreateElement("Name");

            xmlName.AppendChild(xmlDoc.CreateTextNode(lNamePart.Name));

            xmlNamePart.AppendChild(xmlName);

            XmlNode xmlType = xmlDoc.CreateElement("Type");

            // Type is stored as the enum member name from ToString, which
            // LoadConfigNamePartsFromXmlDocument parses back with Enum.Parse.
            xmlType.AppendChild(xmlDoc.CreateTextNode(lNamePart.NamePartType.ToString()));

            xmlNamePart.AppendChild(xmlType);

            XmlNode xmlLength = xmlDoc.CreateElement("Length");

            xmlLength.AppendChild(xmlDoc.CreateTextNode(lNamePart.Length.ToString()));

            xmlNamePart.AppendChild(xmlLength);

            XmlNode xmlSequenceStart = xmlDoc.CreateElement("SequenceStart");

            xmlSequenceStart.AppendChild(xmlDoc.CreateTextNode(lNamePart.SequenceStart));

            xmlNamePart.AppendChild(xmlSequenceStart);

            XmlNode xmlSequenceStop = xmlDoc.CreateElement("SequenceStop");

            xmlSequenceStop.AppendChild(xmlDoc.CreateTextNode(lNamePart.SequenceStop));

            xmlNamePart.AppendChild(xmlSequenceStop);

            XmlNode xmlPredefined = xmlDoc.CreateElement("Predefined");

            xmlPredefined.AppendChild(xmlDoc.CreateTextNode(lNamePart.Predefined));

            xmlNamePart.AppendChild(xmlPredefined);

            XmlNode xmlNameParts = xmlDoc.CreateElement("NamePartLists");

            xmlNamePart.AppendChild(xmlNameParts);

            if (lNamePart.Items.Count > 0)
            {
              foreach (CNcNamePartList lNamePartList in lNamePart.Items)
              {
                if (lNamePartList.ChangeType == NcChangeType.ctDeleted)
                {
                  continue;
                }

                XmlNode xmlNamePartList = xmlDoc.CreateElement("NamePartList");

                xmlNameParts.AppendChild(xmlNamePartList);

                XmlNode xmlListId = xmlDoc.CreateElement("ListId");

                xmlListId.AppendChild(xmlDoc.CreateTextNode(lNamePartList.ListId));

                xmlNamePartList.AppendChild(xmlListId);

                // Both parent fields are always written, as empty text when there is no parent
                // list. Every NamePartList element therefore has ListId, ParentListId and
                // ParentListItemValue.
                if (lNamePartList.ParentList != null)
                {
                  XmlNode xmlParentListId = xmlDoc.CreateElement("ParentListId");

                  xmlParentListId.AppendChild(xmlDoc.CreateTextNode((lNamePartList.ParentList as CNcList).Id));

                  xmlNamePartList.AppendChild(xmlParentListId);

                  XmlNode xmlParentListItemValue = xmlDoc.CreateElement("ParentListItemValue");

                  xmlParentListItemValue.AppendChild(xmlDoc.CreateTextNode(lNamePartList.ParentListItemValue));

                  xmlNamePartList.AppendChild(xmlParentListItemValue);
                }
                else
                {
                  XmlNode xmlParentListId = xmlDoc.CreateElement("ParentListId");

                  xmlParentListId.AppendChild(xmlDoc.CreateTextNode(""));

                  xmlNamePartList.AppendChild(xmlParentListId);

                  XmlNode xmlParentListItemValue = xmlDoc.CreateElement("ParentListItemValue");

                  xmlParentListItemValue.AppendChild(xmlDoc.CreateTextNode(""));

                  xmlNamePartList.AppendChild(xmlParentListItemValue);
                }

                // Child entries of a new name part are committed only while no failure has been
                // met. Deleted ones were skipped above and wait for the sweep.
                if (lResult)
                {
                  if (lNamePartList.ChangeType != NcChangeType.ctDeleted)
                  {
                    lNamePartList.ChangeType = NcChangeType.ctNoChange;
                  }
                }
              }
            }
          }
          else
          {
            // Modified and unchanged name parts need an existing NamePart element, looked up by Id
            // among the children of NameParts.
            XmlNode xmlNamePart = null;

            foreach (XmlNode iXmlNamePart in xmlConfigNamePartsElement)
            {
              if (String.Compare(iXmlNamePart.SelectSingleNode("Id").InnerText, lNamePart.Id) == 0)
              {
                xmlNamePart = iXmlNamePart;

                break;
              }
            }

            // A missing element ends the whole name part loop. Later name parts stay uncommitted
            // and the sweep is skipped.
            if (xmlNamePart == null)
            {
              AMessage = AMessage + Properties.Resources.FailedFindNodeForNamePartPrompt + lNamePart.Name + ";";

              lResult = false;

              break;
            }
            else
            {
              // A failing UpdateNode call has already put its own text in AMessage, and break then
              // leaves the name part loop. Id is rewritten with the value it was matched by, so
              // the other six fields carry the change.
              if (lNamePart.ChangeType == NcChangeType.ctModified)
              {
                if (!UpdateNode(xmlNamePart, "Id", lNamePart.Id, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamePart, "Name", lNamePart.Name, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamePart, "Type", lNamePart.NamePartType.ToString(), ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                // Length is written as Int32 text. The loader turns any unparseable or
                // non-positive text back into 0.
                if (!UpdateNode(xmlNamePart, "Length", lNamePart.Length.ToString(), ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamePart, "SequenceStart", lNamePart.SequenceStart, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamePart, "SequenceStop", lNamePart.SequenceStop, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamePart, "Predefined", lNamePart.Predefined, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }
              }

              // Update name part lists
              {
                // Runs for unchanged name parts as well, since their NamePartLists may change on
                // their own. A missing NamePartLists element is created first.
                XmlNode xmlNamePartLists = xmlNamePart.SelectSingleNode("NamePartLists");

                if (xmlNamePartLists == null)
                {
                  xmlNamePartLists = xmlDoc.CreateElement("NamePartLists");

                  xmlNamePart.AppendChild(xmlNamePartLists);

                  if (xmlNamePartLists == null)
                  {
                    AMessage = AMessage + Properties.Resources.FailedFindAndCreateNodeForNamePartLists + ";";

                    lResult = false;

                    break;
                  }
                }

                foreach (CNcNamePartList lNamePartList in lNamePart.Items)
                {
                  if (lNamePartList.ChangeType == NcChangeType.ctDeleted)
                  {
                    // A deleted NamePartList is removed by ListId, first match only. If nothing
                    // matches, the XML is left untouched without error.
                    foreach (XmlNode xmlNamePartList in xmlNamePart.SelectNodes("NamePartLists/NamePartList"))
                    {
                      if (String.Compare(xmlNamePartList.SelectSingleNode("ListId").InnerText, lNamePartList.ListId) == 0)
                      {
                        xmlNamePartList.ParentNode.RemoveChild(xmlNamePartList);

                        break;
                      }
                    }
                  }
                  else if (lNamePartList.ChangeType == NcChangeType.ctAdded)
                  {
                    // Added entries get the same three children as in a new name part, with empty
                    // parent fields when ParentList is null.
                    XmlNode xmlNamePartList = xmlDoc.CreateElement("NamePartList");

                    xmlNamePartLists.AppendChild(xmlNamePartList);

                    XmlNode xmlListId = xmlDoc.CreateElement("ListId");

                    xmlListId.AppendChild(xmlDoc.CreateTextNode(lNamePartList.ListId));

                    xmlNamePartList.AppendChild(xmlListId);

                    if (lNamePartList.ParentList != null)
                    {
                      XmlNode xmlParentListId = xmlDoc.CreateElement("ParentListId");

                      xmlParentListId.AppendChild(xmlDoc.CreateTextNode((lNamePartList.ParentList as CNcList).Id));

                      xmlNamePartList.AppendChild(xmlParentListId);

                      XmlNode xmlParentListItemValue = xmlDoc.CreateElement("ParentListItemValue");

                      xmlParentListItemValue.AppendChild(xmlDoc.CreateTextNode(lNamePartList.ParentListItemValue));

                      xmlNamePartList.AppendChild(xmlParentListItemValue);
                    }
                    else
                    {
                      XmlNode xmlParentListId = xmlDoc.CreateElement("ParentListId");

                      xmlParentListId.AppendChild(xmlDoc.CreateTextNode(""));

                      xmlNamePartList.AppendChild(xmlParentListId);

                      XmlNode xmlParentListItemValue = xmlDoc.CreateElement("ParentListItemValue");

                      xmlParentListItemValue.AppendChild(xmlDoc.CreateTextNode(""));

                      xmlNamePartList.AppendChild(xmlParentListItemValue);
                    }
                  }
                  else if (lNamePartList.ChangeType == NcChangeType.ctModified)
                  {
                    // ListId is the lookup key and is not rewritten. Only the parent fields
                    // change, through UpdateNode, which also adds them to elements that lack them.
                    XmlNode xmlNamePartList = null;

                    foreach (XmlNode iXmlNamePartList in xmlNamePart.SelectNodes("NamePartLists/NamePartList"))
                    {
                      if (String.Compare(iXmlNamePartList.SelectSingleNode("ListId").InnerText, lNamePartList.ListId) == 0)
                      {
                        xmlNamePartList = iXmlNamePartList;

                        break;
                      }
                    }

                    // This break, like each failing UpdateNode break below, leaves only the
                    // NamePartList loop. The outer loop still visits later name parts and applies
                    // their XML edits, but nothing more is committed.
                    if (xmlNamePartList == null)
                    {
                      AMessage = AMessage + Properties.Resources.FailedFindNodeForNamePartListPrompt + lNamePartList.ListId + ";";

                      lResult = false;

                      break;
                    }
                    else
                    {
                      if (lNamePartList.ParentList == null)
                      {
                        if (!UpdateNode(xmlNamePartList, "ParentListId", "", ref xmlDoc, ref AMessage))
                        {
                          lResult = false;

                          break;
                        }

                        if (!UpdateNode(xmlNamePartList, "ParentListItemValue", "", ref xmlDoc, ref AMessage))
                        {
                          lResult = false;

                          break;
                        }
                      }
                      else
                      {
                        if (!UpdateNode(xmlNamePartList, "ParentListId", (lNamePartList.ParentList as CNcList).Id, ref xmlDoc, ref AMessage))
                        {
                          lResult = false;

                          break;
                        }

                        if (!UpdateNode(xmlNamePartList, "ParentListItemValue", lNamePartList.ParentListItemValue, ref xmlDoc, ref AMessage))
                        {
                          lResult = false;

                          break;
                        }                        
                      }
                    }
                  }

                  // Per-entry commit, skipped after any failure and never applied to deleted
                  // entries.
                  if (lResult)
                  {
                    if (lNamePartList.ChangeType != NcChangeType.ctDeleted)
                    {
                      lNamePartList.ChangeType = NcChangeType.ctNoChange;
                    }
                  }
                }
              }
            }
          }

          // Deleted name parts keep ctDeleted so the sweep below removes them. A name part blocked
          // by NamePartInUse keeps it too, because lResult is then false.
          if (lResult)
          {
            if (lNamePart.ChangeType != NcChangeType.ctDeleted)
            {
              lNamePart.ChangeType = NcChangeType.ctNoChange;
            }
          }
        }

        // The same back-to-front removal as for lists, run only after a fully successful pass. It
        // also removes NamePartList entries marked ctDeleted from the surviving name parts.
        if (lResult)
        for (Int32 iNamePartPos = FConfigNameParts.Items.Count - 1; iNamePartPos >= 0; iNamePartPos--)
        {
          INcNamePart lNamePart = FConfigNameParts.Items[iNamePartPos];

          if (lNamePart != null)
          {
            if (lNamePart.ChangeType == NcChangeType.ctDeleted)
            {
              FConfigNameParts.Items.Remove(lNamePart);
            }
            else
            {
              if (lNamePart.Items.Count > 0)
              {
                for (Int32 iListItemPos = lNamePart.Items.Count - 1; iListItemPos >= 0; iListItemPos--)
                {
                  INcNamePartList lNamePartList = lNamePart.Items[iListItemPos];

                  if (lNamePartList != null)
                  {
                    if (lNamePartList.ChangeType == NcChangeType.ctDeleted)
                    {
                      lNamePart.Items.Remove(lNamePartList);
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "SaveConfigNamePartsChangesToXmlDocument", ex.Message);

        return false;
      }

      return lResult;
    }

    /// <summary>
    /// Replays naming convention changes onto the NamingConventions section. Nothing in this class
    /// refers to a naming convention, so deletions are removed by Id without an in-use check. Added
    /// conventions are written with Id, Name, DocumentType, FileLookupType, Mandatory and their
    /// NamingConventionNameParts. Existing ones are found by Id, and their name part entries are
    /// matched by their own Id.
    /// </summary>
    private Boolean SaveConfigNamingConventionsChangesToXmlDocument(ref XmlDocument xmlDoc, ref String AMessage)
    {
      Boolean lResult = true;

      try
      {
        XmlNode xmlConfigNamingConventionsElement = xmlDoc.DocumentElement.SelectSingleNode("/Config/NamingConventions");

        foreach (CNcNamingConvention lNamingConvention in FConfigNamingConventions.Items)
        {
          if (lNamingConvention.ChangeType == NcChangeType.ctDeleted)
          {
            foreach (XmlNode xmlNamingConvention in xmlDoc.DocumentElement.SelectNodes("/Config/NamingConventions/NamingConvention"))
            {
              if (String.Compare(xmlNamingConvention.SelectSingleNode("Id").InnerText, lNamingConvention.Id) == 0)
              {
                xmlNamingConvention.ParentNode.RemoveChild(xmlNamingConvention);

                break;
              }
            }
          }
          else if (lNamingConvention.ChangeType == NcChangeType.ctAdded)
          {
            XmlNode xmlNamingConvention = xmlDoc.CreateElement("NamingConvention");

            xmlConfigNamingConventionsElement.AppendChild(xmlNamingConvention);

            XmlNode xmlId = xmlDoc.CreateElement("Id");

            xmlId.AppendChild(xmlDoc.CreateTextNode(lNamingConvention.Id));

            xmlNamingConvention.AppendChild(xmlId);

            XmlNode xmlName = xmlDoc.CreateElement("Name");

            xmlName.AppendChild(xmlDoc.CreateTextNode(lNamingConvention.Name));

            xmlNamingConvention.AppendChild(xmlName);

            // The DocumentTypeTag property is stored under the element name DocumentType, which is
            // the name the loader and UpdateNode also use.
            XmlNode xmlDocumentTag = xmlDoc.CreateElement("DocumentType");

            xmlDocumentTag.AppendChild(xmlDoc.CreateTextNode(lNamingConvention.DocumentTypeTag));

            xmlNamingConvention.AppendChild(xmlDocumentTag);

            XmlNode xmlFileLookupType = xmlDoc.CreateElement("FileLookupType");

            // FileLookupType is stored as the enum member name and Mandatory as True or False. On
            // load, Enum.Parse and Boolean.TryParse read these back.
            xmlFileLookupType.AppendChild(xmlDoc.CreateTextNode(lNamingConvention.FileLookupType.ToString()));

            xmlNamingConvention.AppendChild(xmlFileLookupType);

            XmlNode xmlMandatory = xmlDoc.CreateElement("Mandatory");

            xmlMandatory.AppendChild(xmlDoc.CreateTextNode(lNamingConvention.Mandatory.ToString()));

            xmlNamingConvention.AppendChild(xmlMandatory);

            XmlNode xmlNameParts = xmlDoc.CreateElement("NamingConventionNameParts");

            xmlNamingConvention.AppendChild(xmlNameParts);

            if (lNamingConvention.Items.Count > 0)
            {
              foreach (CNcNamingConventionNamePart lNamingConventionNamePart in lNamingConvention.Items)
              {
                if (lNamingConventionNamePart.ChangeType == NcChangeType.ctDeleted)
                {
                  continue;
                }

                // Each entry holds its own Id, the NamePartId it points at and its Position.
                // NamePartInUse checks the in-memory counterparts of these entries.
                XmlNode xmlNamingConventionNamePart = xmlDoc.CreateElement("NamingConventionNamePart");

                xmlNameParts.AppendChild(xmlNamingConventionNamePart);

                XmlNode xmlId2 = xmlDoc.CreateElement("Id");

                xmlId2.AppendChild(xmlDoc.CreateTextNode(lNamingConventionNamePart.Id));

                xmlNamingConventionNamePart.AppendChild(xmlId2);

                XmlNode xmlNamePartId = xmlDoc.CreateElement("NamePartId");

                xmlNamePartId.AppendChild(xmlDoc.CreateTextNode(lNamingConventionNamePart.NamePartId));

                xmlNamingConventionNamePart.AppendChild(xmlNamePartId);

                XmlNode xmlPosition = xmlDoc.CreateElement("Position");

                xmlPosition.AppendChild(xmlDoc.CreateTextNode(lNamingConventionNamePart.Position.ToString()));

                xmlNamingConventionNamePart.AppendChild(xmlPosition);

                // A new convention's entries are committed under the same lResult rule as the
                // other sections.
                if (lResult)
                {
                  if (lNamingConventionNamePart.ChangeType != NcChangeType.ctDeleted)
                  {
                    lNamingConventionNamePart.ChangeType = NcChangeType.ctNoChange;
                  }
                }
              }
            }
          }
          else
          {
            // Existing conventions are located by Id among the children of NamingConventions. A
            // missing element ends the convention loop and skips the sweep.
            XmlNode xmlNamingConvention = null;

            foreach (XmlNode iXmlNamingConvention in xmlConfigNamingConventionsElement)
            {
              if (String.Compare(iXmlNamingConvention.SelectSingleNode("Id").InnerText, lNamingConvention.Id) == 0)
              {
                xmlNamingConvention = iXmlNamingConvention;

                break;
              }
            }

            if (xmlNamingConvention == null)
            {
              AMessage = AMessage + Properties.Resources.FailedFindNodeForNamingConventionPrompt + lNamingConvention.Name + ";";

              lResult = false;

              break;
            }
            else
            {
              // Five fields go through UpdateNode. A failing call has already set AMessage, and
              // break leaves the convention loop.
              if (lNamingConvention.ChangeType == NcChangeType.ctModified)
              {
                if (!UpdateNode(xmlNamingConvention, "Id", lNamingConvention.Id, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamingConvention, "Name", lNamingConvention.Name, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamingConvention, "DocumentType", lNamingConvention.DocumentTypeTag, ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }


                if (!UpdateNode(xmlNamingConvention, "FileLookupType", lNamingConvention.FileLookupType.ToString(), ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }

                if (!UpdateNode(xmlNamingConvention, "Mandatory", lNamingConvention.Mandatory.ToString(), ref xmlDoc, ref AMessage))
                {
                  lResult = false;

                  break;
                }
              }

              // Update name parts
              {
                // Processed for unchanged conventions too, since entries can change while the
                // convention itself does not. NamingConventionNameParts is created when absent.
                XmlNode xmlNamingConventionNameParts = xmlNamingConvention.SelectSingleNode("NamingConventionNameParts");

                if (xmlNamingConventionNameParts == null)
                {
                  xmlNamingConventionNameParts = xmlDoc.CreateElement("NamingConventionNameParts");

                  xmlNamingConvention.AppendChild(xmlNamingConventionNameParts);

                  if (xmlNamingConventionNameParts == null)
                  {
                    AMessage = AMessage + Properties.Resources.FailedFindAndCreateNodeForNamingConventionNameparts + ";";

                    lResult = false;

                    break;
                  }
                }

                foreach (CNcNamingConventionNamePart lNamingConventionNamePart in lNamingConvention.Items)
                {
                  // Deleted entries are matched by their own Id, first match only, and a missing
                  // element is ignored.
                  if (lNamingConventionNamePart.ChangeType == NcChangeType.ctDeleted)
                  {
                    foreach (XmlNode xmlNamingConventionNamePart in xmlNamingConvention.SelectNodes("NamingConventionNameParts/NamingConventionNamePart"))
                    {
                      if (String.Compare(xmlNamingConventionNamePart.SelectSingleNode("Id").InnerText, lNamingConventionNamePart.Id) == 0)
                      {
                        xmlNamingConventionNamePart.ParentNode.RemoveChild(xmlNamingConventionNamePart);

                        break;
                      }
                    }
                  }
                  else if (lNamingConventionNamePart.ChangeType == NcChangeType.ctAdded)
                  {
                    // Added entries are appended with Id, NamePartId and Position. Their order in
                    // the XML does not matter, because loading sorts them by Position.
                    XmlNode xmlNamingConventionNamePart = xmlDoc.CreateElement("NamingConventionNamePart");

                    xmlNamingConventionNameParts.AppendChild(xmlNamingConventionNamePart);

                    XmlNode xmlId2 = xmlDoc.CreateElement("Id");

                    xmlId2.AppendChild(xmlDoc.CreateTextNode(lNamingConventionNamePart.Id));

                    xmlNamingConventionNamePart.AppendChild(xmlId2);

                    XmlNode xmlNamePartId = xmlDoc.CreateElement("NamePartId");

                    xmlNamePartId.AppendChild(xmlDoc.CreateTextNode(lNamingConventionNamePart.NamePartId));

                    xmlNamingConventionNamePart.AppendChild(xmlNamePartId);

                    XmlNode xmlPosition = xmlDoc.CreateElement("Position");

                    xmlPosition.AppendChild(xmlDoc.CreateTextNode(lNamingConventionNamePart.Position.ToString()));

                    xmlNamingConventionNamePart.AppendChild(xmlPosition);
                  }
                  else if (lNamingConventionNamePart.ChangeType == NcChangeType.ctModified)
                  {
                    // A modified entry must exist under its Id, and only its Position text is
                    // rewritten. If it is missing, lResult becomes false and break leaves just the
                    // entry loop, so later conventions still get their XML edits without being
                    // committed.
                    XmlNode xmlNamingConventionNamePart = null;

                    foreach (XmlNode iXmlNamingConventionNamePart in xmlNamingConvention.SelectNodes("NamingConventionNameParts/NamingConventionNamePart"))
                    {
                      if (String.Compare(iXmlNamingConventionNamePart.SelectSingleNode("Id").InnerText, lNamingConventionNamePart.Id) == 0)
                      {
                        xmlNamingConventionNamePart = iXmlNamingConventionNamePart;

                        break;
                      }
                    }

                    if (xmlNamingConventionNamePart == null)
                    {
                      AMessage = AMessage + Properties.Resources.FailedFindNodeForNamePartPrompt + lNamingConventionNamePart.Id + ";";

                      lResult = false;

                      break;
                    }
                    else
                    {
                      xmlNamingConventionNamePart.SelectSingleNode("Position").InnerText = lNamingConventionNamePart.Position.ToString();
                    }
                  }

                  if (lResult)
                  {
                    if (lNamingConventionNamePart.ChangeType != NcChangeType.ctDeleted)
                    {
                      lNamingConventionNamePart.ChangeType = NcChangeType.ctNoChange;
                    }
                  }
                }
              }
            }
          }

          // Deleted conventions keep ctDeleted for the sweep below.
          if (lResult)
          {
            if (lNamingConvention.ChangeType != NcChangeType.ctDeleted)
            {
              lNamingConvention.ChangeType = NcChangeType.ctNoChange;
            }
          }
        }

        // Runs only when every convention was written. It removes deleted conventions and the
        // deleted entries of the others, back to front as in the lists sweep.
        if (lResult)
        for (Int32 iNamingConventionPos = FConfigNamingConventions.Items.Count - 1; iNamingConventionPos >= 0; iNamingConventionPos--)
        {
          INcNamingConvention lNamingConvention = FConfigNamingConventions.Items[iNamingConventionPos];

          if (lNamingConvention != null)
          {
            if (lNamingConvention.ChangeType == NcChangeType.ctDeleted)
            {
              FConfigNamingConventions.Items.Remove(lNamingConvention);
            }
            else
            {
              if (lNamingConvention.Items.Count > 0)
              {
                for (Int32 iNamingConventionNamePartPos = lNamingConvention.Items.Count - 1; iNamingConventionNamePartPos >= 0; iNamingConventionNamePartPos--)
                {
                  INcNamingConventionNamePart lNamingConventionNamePart = lNamingConvention.Items[iNamingConventionNamePartPos];

                  if (lNamingConventionNamePart != null)
                  {
                    if (lNamingConventionNamePart.ChangeType == NcChangeType.ctDeleted)
                    {
                      lNamingConvention.Items.Remove(lNamingConventionNamePart);
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "SaveConfigNamingConventionsChangesToXmlDocument", ex.Message);

        return false;
      }

      return lResult;
    }
    
    #endregion

    #endregion

    #region protected

    #region methods

    /// <summary>
    /// Applies pending changes to the XML passed in AXmlString and returns the result through the
    /// same parameter; empty input starts from the CreateEmptyXml skeleton. With no changes at all,
    /// it returns false and sets AXmlString to empty text and AMessage to NoChanges. Otherwise each
    /// changed section runs only if its CanSave passes, and a failing section does not stop the
    /// others. The string is produced whenever no exception occurs, and true means every attempted
    /// section succeeded.
    /// </summary>
    public Boolean SaveToString(ref String AXmlString, ref String AMessage)
    {
      try
      {
        // Change flags are taken once, before any section is written, so saving one section cannot
        // alter which others are attempted.
        Boolean lSaveListConfig = ConfigLists.HasChanges();

        Boolean lSaveNamePartsConfig = ConfigNameParts.HasChanges();

        Boolean lSaveNamingConventionsConfig = ConfigNamingConventions.HasChanges();

        if (!lSaveListConfig && !lSaveNamePartsConfig && !lSaveNamingConventionsConfig)
        {
          AMessage = Properties.Resources.NoChanges;

          AXmlString = "";

          return false;
        }

        XmlDocument xmlDoc = new XmlDocument();

        // LoadXml throws on malformed text. The catch below turns that into AMessage and false,
        // and FXmlDocument is left as it was.
        if (!String.IsNullOrEmpty(AXmlString))
        {
          xmlDoc.LoadXml(AXmlString);
        }
        else
        {
          CreateEmptyXml(ref xmlDoc);
        }

        // The working document becomes FXmlDocument, which the section saves receive by ref and
        // edit in place.
        FXmlDocument = xmlDoc;

        FXmlString = AXmlString;

        Boolean lResult1 = true;

        Boolean lResult2 = true;

        Boolean lResult3 = true;

        if (lSaveListConfig)
        {
          // A section flagged for saving starts as failed. A CanSave refusal, which may add its
          // own text to AMessage, then shows in the result while the next sections still run.
          lResult1 = false;

          if (ConfigLists.CanSave(ref AMessage))
          {
            lResult1 = SaveConfigListsChangesToXmlDocument(ref FXmlDocument, ref AMessage);
          }
        }

        if (lSaveNamePartsConfig)
        {
          lResult2 = false;

          if (ConfigNameParts.CanSave(ref AMessage))
          {
            lResult2 = SaveConfigNamePartsChangesToXmlDocument(ref FXmlDocument, ref AMessage);
          }
        }

        if (lSaveNamingConventionsConfig)
        {
          lResult3 = false;

          if (ConfigNamingConventions.CanSave(ref AMessage))
          {
            lResult3 = SaveConfigNamingConventionsChangesToXmlDocument(ref FXmlDocument, ref AMessage);
          }
        }

        // OuterXml is read even after a section failed, so the returned string can hold part of
        // the changes. FXmlString is updated to match, so an immediate LoadFromString of this
        // string does nothing unless AOpenSameAgain is set.
        AXmlString = FXmlDocument.OuterXml;

        FXmlString = AXmlString;

        return lResult1 && lResult2 && lResult3;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "SaveToString", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// Unlike SaveToString, the target file must already exist. A failing CanSave for lists returns
    /// immediately and the file is left unwritten. A later section whose CanSave fails is skipped,
    /// and the file is still written with the sections already applied.
    /// </summary>
    public Boolean SaveToFile(String AXmlConfigFile, ref String AXmlString, ref String AMessage)
    {
      try
      {
        // AXmlString is cleared first, so every early return leaves it empty, including a missing
        // file or a lists CanSave refusal.
        AXmlString = "";

        Boolean lSaveListConfig = ConfigLists.HasChanges();

        Boolean lSaveNamePartsConfig = ConfigNameParts.HasChanges();

        Boolean lSaveNamingConventionsConfig = ConfigNamingConventions.HasChanges();

        if (!lSaveListConfig && !lSaveNamePartsConfig && !lSaveNamingConventionsConfig)
        {
          AMessage = Properties.Resources.NoChanges;

          return false;
        }

        // A missing file returns ConfigurationFileMissing. LoadFromFile on the same path would
        // instead create an empty file.
        if (!File.Exists(AXmlConfigFile))
        {
          AMessage = Properties.Resources.ConfigurationFileMissing;

          return false;
        }

        // The base is the file's current content on disk, not FXmlDocument. Load throws on
        // malformed XML, and the catch reports it.
        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.Load(AXmlConfigFile);

        FXmlDocument = xmlDoc;

        // Only the path is recorded. FXmlString is left as it was, so file saves do not affect the
        // string-based reload check.
        FXmlFileName = AXmlConfigFile;

        Boolean lResult1 = true;

        Boolean lResult2 = true;

        Boolean lResult3 = true;

        if (lSaveListConfig)
        {
          if (!ConfigLists.CanSave(ref AMessage))
          {
            return false;
          }

          lResult1 = SaveConfigListsChangesToXmlDocument(ref FXmlDocument, ref AMessage);
        }

        if (lSaveNamePartsConfig)
        {
          lResult2 = false;

          if (ConfigNameParts.CanSave(ref AMessage))
          {
            lResult2 = SaveConfigNamePartsChangesToXmlDocument(ref FXmlDocument, ref AMessage);
          }
        }

        if (lSaveNamingConventionsConfig)
        {
          lResult3 = false;

          if (ConfigNamingConventions.CanSave(ref AMessage))
          {
            lResult3 = SaveConfigNamingConventionsChangesToXmlDocument(ref FXmlDocument, ref AMessage);
          }
        }

        // The file is also written when a section's replay failed partway, so it can hold some of
        // that section's edits. True needs every attempted section to succeed.
        AXmlString = FXmlDocument.OuterXml;

        FXmlDocument.Save(AXmlConfigFile);

        return lResult1 && lResult2 && lResult3;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "SaveToFile", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// Asks the three collections in the order lists, name parts, naming conventions, and stops at
    /// the first that reports changes. The load methods use it to refuse discarding unsaved edits.
    /// </summary>
    public Boolean HasChanges()
    {
      if (ConfigLists.HasChanges())
      {
        return true;
      }

      if (ConfigNameParts.HasChanges())
      {
        return true;
      }

      if (ConfigNamingConventions.HasChanges())
      {
        return true;
      }

      return false;
    }

    #endregion

    #endregion

    #region internal

    #region methods

    /// <summary>
    /// Rebuilds FConfigLists from the /Config/Lists/List elements. The collection is cleared before
    /// the try, so it is empty even if reading fails. List elements without Id text are skipped
    /// entirely, and a missing Name, Value or Description becomes empty text. Items are first
    /// gathered in a scratch collection and then added to the list ordered by Position, so the
    /// in-memory order follows Position rather than document order.
    /// </summary>
    private Boolean LoadConfigListsFromXmlDocument(ref XmlDocument xmlDoc, ref String AMessage)
    {
      FConfigLists.Items.Clear();

      try
      {
        String lListId;

        String lListName;

        String lListItemValue;

        String lListItemDescription;

        String lPosition;

        Int32 lPositionValue;

        CNcList lList;

        CNcListItem lListItem;

        XmlNodeList listNodes = xmlDoc.DocumentElement.SelectNodes("/Config/Lists/List");

        if (listNodes != null)
        {
          foreach (XmlNode listNode in listNodes)
          {
            if (listNode != null)
            {
              lListId = "";

              lListName = "";

              XmlNode lXmlNode = listNode.SelectSingleNode("Id");

              if (lXmlNode != null)
              {
                lListId = lXmlNode.InnerText;
              }

              lXmlNode = listNode.SelectSingleNode("Name");

              if (lXmlNode != null)
              {
                lListName = lXmlNode.InnerText;
              }

              if (!String.IsNullOrEmpty(lListId))
              {
                lList = new CNcList(FConfigLists, lListId, lListName);

                FConfigLists.Items.Add(lList);

                var iorderedItems = new CNcListItems();

                XmlNodeList itemNodes = listNode.SelectNodes("ListItems/ListItem");

                if (itemNodes != null)
                {
                  foreach (XmlNode itemNode in itemNodes)
                  {
                    lListItemValue = "";

                    lListItemDescription = "";

                    lPosition = "";

                    lXmlNode = itemNode.SelectSingleNode("Value");

                    if (lXmlNode != null)
                    {
                      lListItemValue = lXmlNode.InnerText;
                    }

                    lXmlNode = itemNode.SelectSingleNode("Description");

                    if (lXmlNode != null)
                    {
                      lListItemDescription = lXmlNode.InnerText;
                    }

                    lXmlNode = itemNode.SelectSingleNode("Position");

                    if (lXmlNode != null)
                    {
                      lPosition = lXmlNode.InnerText;
                    }

                    // A missing or non-integer Position becomes -1, which sorts the item before
                    // all valid ones. For example, positions 2, x and 0 load in the order x (as
                    // -1), 0, 2.
                    if (!Int32.TryParse(lPosition, out lPositionValue))
                    {
                      lPositionValue = -1;
                    }

                    lListItem = new CNcListItem(lList, lListItemValue, lListItemDescription);

                    lListItem.Position = lPositionValue;

                    iorderedItems.Add(lListItem);

                    // Loaded entries are set to ctNoChange so the save methods do not append them
                    // again as added. The list itself gets the same reset below.
                    lListItem.ChangeType = NcChangeType.ctNoChange;
                  }

                  if (iorderedItems.Count > 0)
                  {
                    // OrderBy is a stable sort, so items with equal Position keep their document
                    // order.
                    foreach (var iorderedItem in iorderedItems.OrderBy(f => f.Position))
                    {
                      lList.Items.Add(iorderedItem);
                    }
                  }
                }

                lList.ChangeType = NcChangeType.ctNoChange;
              }
            }
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "LoadConfigListsFromXmlDocument", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// Sets the calling thread's culture from two registry values. It reads Exepath under a fixed
    /// key of HKEY_LOCAL_MACHINE, then looks that path up as a value name under a fixed per-user
    /// locales key of HKEY_CURRENT_USER. Only the value ENU switches to the invariant culture. SVE,
    /// any other value, or a missing key or value keeps the default SVE, which selects sv-SE. Both
    /// CurrentCulture and CurrentUICulture are set, which affects String.Compare in this class and
    /// the culture used to look up localized resource strings.
    /// </summary>
    private static void SetLanguage()
    {
      String lLanguage = "SVE";


      String lExepath = "";

      // Find exe-path for Exe in Registry
      {
        Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;

        Microsoft.Win32.RegistryKey myKey = localMachine.OpenSubKey(@"Software\Bratenix\Chaos Desktop");

        if (myKey != null)
        {
          // GetValue returns null for a missing value, and ?. keeps that null instead of throwing.
          // String.IsNullOrEmpty below treats null and empty alike.
          lExepath = myKey.GetValue("Exepath")?.ToString();
        }
      }

      if (!String.IsNullOrEmpty(lExepath))
      {
        // Find language for Exe in Registry
        {
          Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;

          Microsoft.Win32.RegistryKey myKey = currentUser.OpenSubKey(@"Software\Embarcadero\Locales");

          if (myKey != null)
          {
            String lResult = myKey.GetValue(lExepath)?.ToString();

            // String.Compare accepts null, so a missing locale value matches neither branch and
            // the default stays.
            if (String.Compare(lResult, "SVE") == 0)
            {
              lLanguage = "SVE";
            }
            else if (String.Compare(lResult, "ENU") == 0)
            {
              lLanguage = "ENU";
            }
          }
        }
      }

      if (String.Compare(lLanguage, "SVE") == 0)
      {
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("sv-SE");

        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("sv-SE");
      }
      else
      {
        // GetCultureInfo with empty text returns the invariant culture.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("");

        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("");
      }
    }

    /// <summary>
    /// Rebuilds FConfigNameParts from the /Config/NameParts/NamePart elements. As with lists, the
    /// collection is cleared first and elements without Id text are skipped. Type, Length, the
    /// sequence texts and Predefined are copied with fallbacks. Each NamePartList child becomes an
    /// entry built from its ListId, ParentListId and ParentListItemValue texts. LoadFromString and
    /// LoadFromFile run this after the lists load.
    /// </summary>
    private Boolean LoadConfigNamePartsFromXmlDocument(ref XmlDocument xmlDoc, ref String AMessage)
    {
      FConfigNameParts.Items.Clear();

      try
      {
        String lNamePartId;

        String lNamePartName;

        String lNamePartListId;

        String lParentListId;

        String lParentListItemValue;

        String lNamePartTypeStr;

        String lLengthStr;

        String lSequenceStart;

        String lSequenceStop;

        String lPredefined;

        CNcNamePart lNamePart;

        XmlNodeList listNodes = xmlDoc.DocumentElement.SelectNodes("/Config/NameParts/NamePart");

        if (listNodes != null)
        {
          foreach (XmlNode listNode in listNodes)
          {
            lNamePartId = "";

            lNamePartName = "";

            lNamePartTypeStr = "";

            lLengthStr = "";

            lSequenceStart = "";

            lSequenceStop = "";

            lPredefined = "";

            XmlNode lXmlNode = listNode.SelectSingleNode("Id");

            if (lXmlNode != null)
            {
              lNamePartId = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("Name");

            if (lXmlNode != null)
            {
              lNamePartName = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("Type");

            if (lXmlNode != null)
            {
              lNamePartTypeStr = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("Length");

            if (lXmlNode != null)
            {
              lLengthStr = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("SequenceStart");

            if (lXmlNode != null)
            {
              lSequenceStart = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("SequenceStop");

            if (lXmlNode != null)
            {
              lSequenceStop = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("Predefined");

            if (lXmlNode != null)
            {
              lPredefined = lXmlNode.InnerText;
            }

            if (!String.IsNullOrEmpty(lNamePartId))
            {
              lNamePart = new CNcNamePart(FConfigNameParts, lNamePartId, lNamePartName);

              FConfigNameParts.Items.Add(lNamePart);

              try
              {
                // Enum.Parse throws on empty or unknown text, and the catch falls back to
                // npUndefined. It also accepts numeric text, which is taken as the enum value as
                // it stands.
                lNamePart.NamePartType = (NcNamePartType) Enum.Parse(typeof(NcNamePartType), lNamePartTypeStr);
              }
              catch
              {
                lNamePart.NamePartType = NcNamePartType.npUndefined;
              }

              Int32 iLength;

              // Length becomes 0 unless the text is a positive integer. For example, 8 stays 8,
              // while -3, empty text or abc all give 0.
              if (!Int32.TryParse(lLengthStr, out iLength))
              {
                iLength = 0;
              }

              if (iLength > 0)
              {
                lNamePart.Length = iLength;
              }
              else
              {
                lNamePart.Length = 0;
              }

              lNamePart.SequenceStart = lSequenceStart;

              lNamePart.SequenceStop = lSequenceStop;

              lNamePart.Predefined = lPredefined;

              var namePartnodes = listNode.SelectNodes("NamePartLists/NamePartList");

              if (namePartnodes != null)
              {
                // Unlike the top-level elements, every NamePartList child is added, even one with
                // an empty ListId. They are kept in document order, since no sorting is done here.
                foreach (XmlNode namepartnode in namePartnodes)
                {
                  lNamePartListId = "";

                  lParentListId = "";

                  lParentListItemValue = "";

                  lXmlNode = namepartnode.SelectSingleNode("ListId");

                  if (lXmlNode != null)
                  {
                    lNamePartListId = lXmlNode.InnerText;
                  }

                  lXmlNode = namepartnode.SelectSingleNode("ParentListId");

                  if (lXmlNode != null)
                  {
                    lParentListId = lXmlNode.InnerText;
                  }

                  lXmlNode = namepartnode.SelectSingleNode("ParentListItemValue");

                  if (lXmlNode != null)
                  {
                    lParentListItemValue = lXmlNode.InnerText;
                  }

                  var namePartList = new CNcNamePartList(lNamePart, lNamePartListId, lParentListId, lParentListItemValue);

                  lNamePart.Items.Add(namePartList);

                  // Entries and their name part are set to ctNoChange, so a later save treats them
                  // as already present in the XML.
                  namePartList.ChangeType = NcChangeType.ctNoChange;
                }
              }

              lNamePart.ChangeType = NcChangeType.ctNoChange;
            }
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "LoadConfigNamePartsFromXmlDocument", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// Rebuilds FConfigNamingConventions from the /Config/NamingConventions/NamingConvention
    /// elements, clearing it first and skipping elements without Id text. The entries under
    /// NamingConventionNameParts are sorted by Position before being added, as list items are.
    /// </summary>
    private Boolean LoadConfigNamingConventionsFromXmlDocument(ref XmlDocument xmlDoc, ref String AMessage)
    {
      FConfigNamingConventions.Items.Clear();

      try
      {
        String lNamingConventionId;

        String lNamingConventionName;

        String lNamingConventionDocumentType;

        String lNamingConventionNamePartId;

        String lPosition;

        String lLookupType;

        String lMandatory;

        String lNamingConventionNamePartPosition;

        Int32 lPositionValue;

        CNcNamingConvention lNamingConvention;

        CNcNamingConventionNamePart lNamingConventionNamePart;

        XmlNodeList listNodes = xmlDoc.DocumentElement.SelectNodes("/Config/NamingConventions/NamingConvention");

        if (listNodes != null)
        {
          foreach (XmlNode listNode in listNodes)
          {
            lNamingConventionId = "";

            lNamingConventionName = "";

            lNamingConventionDocumentType = "";

            lLookupType = "";

            lMandatory = "";

            XmlNode lXmlNode = listNode.SelectSingleNode("Id");

            if (lXmlNode != null)
            {
              lNamingConventionId = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("Name");

            if (lXmlNode != null)
            {
              lNamingConventionName = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("DocumentType");

            if (lXmlNode != null)
            {
              lNamingConventionDocumentType = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("FileLookupType");

            if (lXmlNode != null)
            {
              lLookupType = lXmlNode.InnerText;
            }

            lXmlNode = listNode.SelectSingleNode("Mandatory");

            if (lXmlNode != null)
            {
              lMandatory = lXmlNode.InnerText;
            }

            if (!String.IsNullOrEmpty(lNamingConventionId))
            {
              lNamingConvention = new CNcNamingConvention(FConfigNamingConventions, lNamingConventionId, lNamingConventionName);

              FConfigNamingConventions.Items.Add(lNamingConvention);


              try
              {
                lNamingConvention.FileLookupType = (NcFileLookupType)Enum.Parse(typeof(NcFileLookupType), lLookupType);
              }
              catch
              {
                // Enum.Parse throws on empty or unknown text, and flLastAvailable is used then.
                lNamingConvention.FileLookupType = NcFileLookupType.flLastAvailable;
              }


              Boolean lMandatoryFlag;

              // Boolean.TryParse accepts True or False in any letter case, with surrounding white
              // space. Anything else, including a missing element, makes the convention mandatory.
              if (Boolean.TryParse(lMandatory, out lMandatoryFlag))
              {
                lNamingConvention.Mandatory = lMandatoryFlag;
              }
              else
              {
                lNamingConvention.Mandatory = true;
              }


              var iorderedNamingConventionNameParts = new CNcNamingConventionNameParts();

              XmlNodeList itemNodes = listNode.SelectNodes("NamingConventionNameParts/NamingConventionNamePart");

              if (itemNodes != null)
              {
                foreach (XmlNode itemNode in itemNodes)
                {
                  lNamingConventionNamePartId = "";

                  lNamingConventionNamePartPosition = "";

                  lPosition = "";

                  lXmlNode = itemNode.SelectSingleNode("Id");

                  if (lXmlNode != null)
                  {
                    lNamingConventionNamePartId = lXmlNode.InnerText;
                  }

                  // The NamePartId text goes into lNamingConventionNamePartPosition and from there
                  // into the constructor's third argument.
                  lXmlNode = itemNode.SelectSingleNode("NamePartId");

                  if (lXmlNode != null)
                  {
                    lNamingConventionNamePartPosition = lXmlNode.InnerText;
                  }

                  lXmlNode = itemNode.SelectSingleNode("Position");

                  if (lXmlNode != null)
                  {
                    lPosition = lXmlNode.InnerText;
                  }

                  // A missing or non-integer Position becomes -1, which puts the entry first after
                  // sorting.
                  if (!Int32.TryParse(lPosition, out lPositionValue))
                  {
                    lPositionValue = -1;
                  }

                  lNamingConventionNamePart = new CNcNamingConventionNamePart(lNamingConvention, lNamingConventionNamePartId, lNamingConventionNamePartPosition, lPositionValue);

                  iorderedNamingConventionNameParts.Add(lNamingConventionNamePart);

                  lNamingConventionNamePart.ChangeType = NcChangeType.ctNoChange;
                }

                if (iorderedNamingConventionNameParts.Count > 0)
                {
                  // A stable ordering by Position, so entries with equal positions keep their
                  // document order.
                  foreach (var iorderedNamingconventionNamePart in iorderedNamingConventionNameParts.OrderBy(f => f.Position))
                  {
                    lNamingConvention.Items.Add(iorderedNamingconventionNamePart);
                  }
                }
              }

              lNamingConvention.DocumentTypeTag = lNamingConventionDocumentType;

              lNamingConvention.ChangeType = NcChangeType.ctNoChange;
            }
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "LoadConfigNamingConventionsFromXmlDocument", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// Returns the text of FXmlDocument, which after a save includes the replayed edits. It needs a
    /// prior load or save, because the document starts null.
    /// </summary>
    public String GetXmlString(ref String AXmlString, ref String AMessage)
    {
      return FXmlDocument.OuterXml;
    }
    
    /// <summary>
    /// Counts entries present in the collections, including ones marked ctDeleted that a save has
    /// not yet swept away. A configuration whose entries are all pending deletion is therefore not
    /// empty.
    /// </summary>
    public Boolean IsEmpty()
    {
      if (FConfigLists.Items.Count > 0 || FConfigNameParts.Items.Count > 0 || FConfigNamingConventions.Items.Count > 0)
      {
        return false;
      }
      else
      {
        return true;
      }
    }

    /// <summary>
    /// Replaces the in-memory configuration with the one in AXmlString; empty text loads the
    /// CreateEmptyXml skeleton. With ACheckForChanges set, pending changes block the load with
    /// NotAllowedLoadNewHavingChanges. With AOpenSameAgain false, text equal to FXmlString returns
    /// true without reloading, which keeps any in-memory edits. All three sections load even if one
    /// fails, so AMessage holds the last failure, and true means all three succeeded.
    /// </summary>
    public Boolean LoadFromString(String AXmlString, Boolean ACheckForChanges, Boolean AOpenSameAgain, ref String AMessage)
    {
      try
      {
        if (ACheckForChanges == true)
        {
          if (HasChanges())
          {
            AMessage = Properties.Resources.NotAllowedLoadNewHavingChanges;

            return false;
          }
        }

        if (!AOpenSameAgain && String.Compare(AXmlString, FXmlString) == 0)
        {
          return true;
        }

        XmlDocument xmlDoc = new XmlDocument();

        if (String.IsNullOrEmpty(AXmlString))
        {
          CreateEmptyXml(ref xmlDoc);
        }
        else
        {
          xmlDoc.LoadXml(AXmlString);
        }

        // FXmlDocument and FXmlString change only after parsing succeeds. A LoadXml exception
        // leaves the previous document and collections in place.
        FXmlDocument = xmlDoc;

        FXmlString = AXmlString;

        // Lists load first, then name parts, then naming conventions, following the direction in
        // which their entries refer to each other.
        Boolean lResult1 = LoadConfigListsFromXmlDocument(ref FXmlDocument, ref AMessage);

        Boolean lResult2 = LoadConfigNamePartsFromXmlDocument(ref FXmlDocument, ref AMessage);

        Boolean lResult3 = LoadConfigNamingConventionsFromXmlDocument(ref FXmlDocument, ref AMessage);

        return lResult1 && lResult2 && lResult3;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "LoadFromString", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// The file counterpart of LoadFromString, with the same change and same-path checks. A missing
    /// file is first created on disk with the CreateEmptyXml skeleton and then loaded, so the call
    /// leaves an empty configuration file behind. AXmlString returns the loaded document's text, or
    /// empty text on an early return, and FXmlString is not touched.
    /// </summary>
    public Boolean LoadFromFile(String AXmlConfigFile, Boolean ACheckForChanges, Boolean AOpenSameAgain, ref String AXmlString, ref String AMessage)
    {
      try
      {
        AXmlString = "";

        if (ACheckForChanges == true)
        {
          if (HasChanges())
          {
            AMessage = Properties.Resources.NotAllowedLoadNewHavingChanges;

            return false;
          }
        }

        if (!AOpenSameAgain && String.Compare(AXmlConfigFile, FXmlFileName) == 0)
        {
          return true;
        }

        XmlDocument xmlDoc = new XmlDocument();

        if (!File.Exists(AXmlConfigFile))
        {
          CreateEmptyXml(ref xmlDoc);

          xmlDoc.Save(AXmlConfigFile);
        }

        xmlDoc.Load(AXmlConfigFile);

        FXmlDocument = xmlDoc;

        FXmlFileName = AXmlConfigFile;

        Boolean lResult1 = LoadConfigListsFromXmlDocument(ref FXmlDocument, ref AMessage);

        Boolean lResult2 = LoadConfigNamePartsFromXmlDocument(ref FXmlDocument, ref AMessage);

        Boolean lResult3 = LoadConfigNamingConventionsFromXmlDocument(ref FXmlDocument, ref AMessage);

        AXmlString = FXmlDocument.OuterXml;

        return lResult1 && lResult2 && lResult3;
      }
      catch (Exception ex)
      {
        AMessage = String.Format(Properties.Resources.APIExceptionInMethodMessage, "LoadFromFile", ex.Message);

        return false;
      }
    }

    /// <summary>
    /// Removes every entry outright instead of marking it ctDeleted, naming conventions first. The
    /// save methods then have nothing to replay for these entries and leave their XML elements in
    /// place.
    /// </summary>
    public void Clear()
    {
      ConfigNamingConventions.Items.Clear();

      ConfigNameParts.Items.Clear();

      ConfigLists.Items.Clear();
    }

    /// <summary>
    /// Drops everything a save would leave as it is, working back to front. Unchanged items are
    /// removed from each list, then a list left with no items is removed if it is itself unchanged.
    /// For example, an unchanged list with one unchanged and one modified item keeps only the
    /// modified item, while a modified list with only unchanged items stays, now empty. It always
    /// returns true.
    /// </summary>
    private Boolean ClearUntouchedConfigLists(ref String AMessage)
    {
      for (Int32 iListPos = FConfigLists.Items.Count - 1; iListPos >= 0; iListPos--)
      {
        CNcList lList = (CNcList)FConfigLists.Items[iListPos];

        if (lList != null)
        {
          for (Int32 iListItemPos = lList.Items.Count - 1; iListItemPos >= 0; iListItemPos--)
          {
            CNcListItem lListItem = (CNcListItem)lList.Items[iListItemPos];

            if (lListItem.ChangeType == NcChangeType.ctNoChange)
            {
              lList.Items.Remove(lListItem);
            }
          }

          if (lList.Items.Count == 0)
          {
            if (lList.ChangeType == NcChangeType.ctNoChange)
            {
              FConfigLists.Items.Remove(lList);
            }
          }
        }
      }


      return true;
    }


    private Boolean ClearUntouchedConfigNameParts(ref String AMessage)
    {
      AMessage = "Not implemented";

      return false;
    }

    private Boolean ClearUntouchedConfigNamingConventions(ref String AMessage)
    {
      AMessage = "Not implemented";

      return false;
    }


    public Boolean Refresh(NcRefreshType ARefreshTyp, ref String AMessage)
    {
      Boolean lResult = true;

      switch (ARefreshTyp)
      {
        case NcRefreshType.rtListsOnly:
          break;

        case NcRefreshType.rtNamePartsOnly:
          break;
      }

      return lResult;
    }
    #endregion
    #endregion

    #endregion

    #region construction and destruction
  
    /// <summary>
    /// Starts with no document, an empty file path, and three empty collections that take this
    /// object as their owner. SetLanguage runs here, so creating an instance changes the culture of
    /// the calling thread.
    /// </summary>
    public CNcConfig() : base(null)
    {
      FXmlDocument = null;

      FXmlFileName = "";

      FConfigNamingConventions = new CNcConfigNamingConventions(this);

      FConfigNameParts = new CNcConfigNameParts(this);

      FConfigLists = new CNcConfigLists(this);

      SetLanguage();
    }

    ~CNcConfig()
    {
    }

    #endregion

    #region published

    /// <summary>
    /// Returns the instance made in the constructor. The field is readonly, so loads and Clear
    /// refill this same collection, and references that callers hold stay valid.
    /// </summary>
    public INcConfigLists ConfigLists
    {
      get
      {
        return FConfigLists;
      }
    }

    /// <summary>
    /// The same single name parts instance for the object's lifetime, refilled in place by each
    /// load.
    /// </summary>
    public INcConfigNameParts ConfigNameParts
    {
      get
      {
        return FConfigNameParts;
      }
    }

    /// <summary>
    /// The same single naming conventions instance for the object's lifetime, refilled in place by
    /// each load.
    /// </summary>
    public INcConfigNamingConventions ConfigNamingConventions
    {
      get
      {
        return FConfigNamingConventions;
      }
    }

    #endregion
  }
}

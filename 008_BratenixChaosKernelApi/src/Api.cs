using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{


    // =========================================================================
    // Enumerations
    // =========================================================================

    #region Enumerationen




    [Guid("8495A915-F86D-4D5A-B8FB-B25D94F09EBD")]
    [ComVisible(true)]
    public enum CallbackCaseTypes
    {
        /// <summary>
        /// Verwendung des 'normal' MetaDataBrowsers - m a i n Tab
        /// </summary>
        cbcOrdinary = 0,
        /// <summary>
        /// Verwendung des '_pre' MetaDataBrowsers - p r e Tab
        /// </summary>
        cbcPre = 1,
        /// <summary>
        /// DMBrowser und Handle-Tab
        /// </summary>
        cbcNone = 2

    }


    /// <summary>
    /// The numeric values are part of the COM contract and must not be renumbered once clients are
    /// built against them.
    /// </summary>
    [Guid("51FBFCEE-E506-492B-842E-1E64EC693643")]
    [ComVisible(true)]
    public enum CheckOutMode
    {
        /// <summary>
        /// version copied to temp
        /// </summary>
        coReadAccess = 0,
        /// <summary>
        /// version checkedout
        /// </summary>
        coWriteAccess = 1,
        /// <summary>
        /// if user already has write access the mode used is coWriteAccess, else coReadAccess
        /// </summary>
        coAutoCheckOut = 2,
    }



    /// <summary>
    /// Comparison operator for search criteria. The values cross the COM boundary as plain
    /// integers, so existing numbers must stay fixed.
    /// </summary>
    [Guid("EAFA913A-DE47-40CD-A7BD-A524A553E9C3")]
    [ComVisible(true)]
    public enum CompareType
    {
        compareEqual = 0,
        compareNotEqual = 1,
        compareLessThan = 2,
        compareGreaterThan = 3,
        compareLike      = 4
    }


    // Bit Mask values for returning which stuff was included in a copy operation.
    [Guid("6A000959-8E7B-4861-BC68-E70920A86412")]
    [ComVisible(true)]
    public enum CopyIncludeTypes
    {
        /// <summary>
        /// Bit mask: test members with a bitwise AND, not equality. citNone is the empty mask.
        /// </summary>
        citNone = 0,
        citMetadata = 0x1,
        /// <summary>
        /// Links are only reported as copied when the target is the mirror partition.
        /// </summary>
        citLinks = 0x2,	// Note that this will only be the case if we are copying to our mirror partition.
        citAddons = 0x4,
        /// <summary>
        /// citAll sets all eight low bits, so bits not yet assigned also count as included.
        /// </summary>
        citAll = 0xFF
    }


    [Guid("6AA87C25-DCB1-445A-8237-5B40F56D48A5")]
    [ComVisible(true)]
    public enum DateType
    {
        dateModified = 0,
        dateAccessed = 1,
        dateCreated = 2
    }


    [Guid("99BFB24A-444C-4CF9-8964-E9111C4B774B")]
    [ComVisible(true)]
    public enum DocClassType
    {
        /// <summary>
        /// NumberOfDocClasses is a count, not a class. New classes go before it, and it must be
        /// raised by one each time.
        /// </summary>
        classUserDefined = 0,
        classAllDocuments = 1,
        classFolder = 2,
        classProject = 3,
        classJob = 4,
        NumberOfDocClasses = 5
    }


    // OMD Types
    // This enumeration has not been added to the helpfile because it only exists as
    // a POINTER to an OMD object.  There is no actual OMD COM object.

    public enum ECopyOrMoveType
    {
        comMove = 0,
        comCopy = 1
    }

    // Removed from helpfile: OMD Type
    public enum EFields
    {
        /// <summary>
        /// Single-bit flags that may be combined. fldAllFolderItemFields is 1|2|4|8 = 15, so a new
        /// folder field means raising both it and fldNextFreeFieldBit.
        /// </summary>
        fldName = 1,
        fldCreationTime = 2,
        fldLastWriteTime = 4,
        fldReadOnly = 8,
        fldAllFolderItemFields = 15,
        /// <summary>
        /// First bit free for extensions. EFieldsDoc starts its flags here, so changing this value
        /// moves every document field bit.
        /// </summary>
        fldNextFreeFieldBit = 16
    }


    // Removed from helpfile: OMD Type
    public enum EFieldsDoc
    {
        /// <summary>
        /// Document fields continue the EFields bit sequence so both sets fit in one mask without
        /// overlap. fldFirstDocVerField and fldPublished share the value 16.
        /// </summary>
        fldFirstDocVerField = (int)EFields.fldNextFreeFieldBit, //equal to fldNextFreeFieldBit
        fldPublished = (int)EFields.fldNextFreeFieldBit,
        /// <summary>
        /// Each field takes the next bit: fldSize = 32, fldCrc = 64.
        /// </summary>
        fldSize = fldPublished << 1,
        fldCrc = fldSize << 1,
        /// <summary>
        /// 16 | 32 | 64 = 112. A new document field must be added here and to fldNextFreeFieldBit.
        /// </summary>
        fldAllDocVerFields = fldPublished | fldSize | fldCrc,
        /// <summary>
        /// 128, the next bit free for a further extension of the field mask.
        /// </summary>
        fldNextFreeFieldBit = fldCrc << 1
    }


    [Guid("9103DCED-C93B-4449-819F-003433BE5148")]
    [ComVisible(true)]
    public enum ESortType
    {
        stNone = 0,
        stAscending = 1,
        stDescending = 2
    }


    public enum ETriState
    {
        /// <summary>
        /// Three-valued result. tsDontKnow means the answer could not be determined, not "no".
        /// </summary>
        tsNo = 0,
        tsYes = 1,
        tsDontKnow = 2
    }


    [Guid("9AB5311F-58F5-43E1-878D-334B9AB47A97")]
    [ComVisible(true)]
    public enum FolderCapability
    {
        /// <summary>
        /// These are ordinals, not bit flags, so capabilities are queried one at a time and cannot
        /// be OR-ed together.
        /// </summary>
        fcCanHaveConfig = 0,
        fcCanContainProjects = 1,
        fcCanContainContainers = 2,
        fcCanContainTemplateProjects = 3,
        fcCanContainDocuments = 4,
        fcCanContainPlainFolders = 5,
        fcIsSlowConnection = 6,
        fcCanReorganizeJob = 7
    }


    [Guid("6C894560-200F-4821-B528-7015725E23BA")]
    [ComVisible(true)]
    public enum FolderItemType
    {
        /// <summary>
        /// Ordinal values fixed by the COM contract. A document version is its own item type,
        /// separate from the document.
        /// </summary>
        fldritemFolder = 0,
        fldritemDocument = 1,
        fldritemJob = 2,
        fldritemDocVersion = 3
    }


    [Guid("D20BC408-8EC9-45DC-B785-4DCCCF918C2B")]
    [ComVisible(true)]
    public enum FolderType
    {
        /// <summary>
        /// NumberOfFolderTypes is a count, not a type. New types go before it, and it must be
        /// raised by one each time.
        /// </summary>
        fldrUnknown = 0,
        fldrMyComputer = 1,
        fldrRemovable = 2,
        fldrFixed = 3,
        fldrNetwork = 4,
        fldrCdRom = 5,
        fldrRamDisk = 6,
        fldrFolder = 7,
        fldrProjectRoot = 8,
        fldrConnectionRoot = 9,
        fldrDesktop = 10,
        fldrMyDocuments = 11,
        fldrNetworkRoot = 12,
        fldrNetworkContainer = 13,
        fldrNetworkDomain = 14,
        fldrNetworkServer = 15,
        fldrNetworkShare = 16,
        NumberOfFolderTypes = 17
    }


    #endregion Ende 'Enumerationen'

    // =========================================================================
    // Schnittstellenbeschreibungen
    // =========================================================================

    #region Schnittstellenbeschreibungen

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("E187D711-4012-4CF2-8D10-DB56AC59A26B")]
    [ComVisible(true)]
    public interface ICachedUpdates
    {
        /// <summary>
        /// DispIds are the late-bound COM identity of each member. Changing one breaks scripting
        /// clients already bound to it.
        /// </summary>
        [DispId(257)]
        void Flush();
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0E20D2B7-38B4-40BF-A38A-75F0EB2D688C")]
    [ComVisible(true)]
    public interface IChStrings
        : ICollection<string>
    {
        // Default Parameter
        [DispId(0)]
        string this[int index] { get; }

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }


        // Sonstige Element (incl. Ereignisse)


        [DispId(258)]
        IChStrings Clone(); // Returns a copy of this string collection and all its items
        /// <summary>
        /// Index is a long here, while the indexer takes an int.
        /// </summary>
        [DispId(259)]
        void Insert(long Index, string Str); // Inserts Str before the item at position Index

        [DispId(260)]
        bool IsEqualTo(IChStrings Other); // True if all strings in both collections are identical and in the same order
        /// <summary>
        /// Removes by position, which differs from ICollection&lt;string&gt;.Remove, which removes
        /// by value.
        /// </summary>
        [DispId(261)]
        void Remove(long Index); // Removes the string at the position Index from the collection
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("8237CF6E-F166-4042-BDE9-B7181BC9090D")]
    [ComVisible(true)]
    public interface IConnection
    {
        // Parameterlose Eigenschaften
        [DispId(256)]
        IConnections Parent { get; }
        /// <summary>
        /// The DispIds of Parent and DocManager must stay stable for late-bound callers.
        /// </summary>
        [DispId(257)]
        IDocManager DocManager { get; }
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5083C6B7-9ED2-4693-8421-6EF092772C05")]
    [ComVisible(true)]

    public interface IConnections
        : ICollection<IConnection>
    {
        // Default Parameter
        [DispId(0)]
        IConnection this[int index] { get; }

        // Return properties
        [DispId(257)]
        int Count { get; }


        // Parameterless properties
        [DispId(258)]
        IDocManager Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }


        // Other members and events


        [DispId(260)]
        bool IsModified { get; } // returns True if the Connection has changed since the last save

    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("45156B1F-F58F-41C8-B1B0-273D5862D0D3")]
    [ComVisible(true)]
    public interface IDateSearchCriteria
        : ISearchCriteria
    {
        /// <summary>
        /// Selects which file timestamp MinDate and MaxDate are matched against.
        /// </summary>
        [DispId(257)]
        DateType WhatDate { get; set; } //dateCreated,dateModified,dateAccessed
        [DispId(258)]
        DateTime MinDate { get; set; }
        [DispId(259)]
        DateTime MaxDate { get; set; }
    }

    //-------------------------------------------------------------------------


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5C06717F-6EEB-493D-8BB7-C0DB1C9272D8")]
    [ComVisible(true)]
    public interface IDocComment
    {
        // Parameterless properties
        [DispId(256)]
        IDocComments Parent { get; }
        [DispId(257)]
        IDocManager DocManager { get; }
        [DispId(258)]
        IConnection Connection { get; }

        [DispId(259)]
        IDocument Document { get; }
        [DispId(260)]
        IUser User { get; }
        [DispId(261)]
        String UserName { get; }
        [DispId(262)]
        String Comment { get; set; }
        [DispId(263)]
        DateTime TimeStamp { get; }

        /// <summary>
        /// Deletes the comment in the store. The Parent collection may still list it until Refresh
        /// is called.
        /// </summary>
        [DispId(264)]
        void Delete();
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("7B4452C0-E7A6-4094-89C5-26486103F525")]
    [ComVisible(true)]
    public interface IDocComments
        : ICollection<IDocComment>
    {
        // Default Parameter
        [DispId(0)]
        IDocComment this[int index] { get; }

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IDocument Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }


        /// <summary>
        /// Adds the text as a new comment on the Parent document and returns the created item.
        /// </summary>
        [DispId(261)]
        IDocComment Add(String Comment);
        [DispId(262)]
        void Refresh();
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("4557C6C7-2014-4016-9B41-A9468D981770")]
    [ComVisible(true)]
    public interface IDocLink
    {
        // Parameterlose Eigenschaften
        [DispId(257)]
        IDocLinks Parent { get; }
        [DispId(258)]
        IDocManager DocManager { get; }
        [DispId(259)]
        IConnection Connection { get; }
        [DispId(260)]
        IDocVersion ParentDocVersion { get; }
        [DispId(261)]
        IDocVersion ChildDocVersion { get; }

        // Eigenschaften, die zurückgegeben werden
        [DispId(262)]
        int TileMode { get; set; } // TileMode can be -1 for no tiling, or 0-5 for a particular tiling setting

        /// <summary>
        /// Insert point as north, east and height coordinates. Scale and Rotation apply per axis in
        /// the same order.
        /// </summary>
        [DispId(263)]
        double InsertN { get; set; }
        [DispId(264)]
        double InsertE { get; set; }
        [DispId(265)]
        double InsertZ { get; set; }

        /// <summary>
        /// The DispIds jump from 265 to 272 here. New members must not reuse the skipped numbers
        /// without checking clients.
        /// </summary>
        [DispId(272)]
        double ScaleN { get; set; }
        [DispId(273)]
        double ScaleE { get; set; }
        [DispId(274)]
        double ScaleZ { get; set; }
        [DispId(275)]
        double Rotation { get; set; } // in degrees
        [DispId(276)]
        string Layer { get; set; } // The Name of the Model Layer on which this link (i.e. graphic) is to be displayed.

        [DispId(277)]
        Boolean IsModified { get; }


        [DispId(278)]
        String Title { get; set; }
        /// <summary>
        /// Changing the target marks the link as modified. Save persists the change.
        /// </summary>
        [DispId(279)]
        IDocVersion LinkedTo { get; set; }

        /// <summary>
        /// Delete, Refresh and Save act on the backing store. Property changes stay local until
        /// Save.
        /// </summary>
        [DispId(280)]
        void Delete();
        [DispId(281)]
        void Refresh();
        [DispId(288)]
        void Save();
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("BAF65306-301D-428A-B907-9DF6A978787E")]
    [ComVisible(true)]
    public interface IDocLinks
        : ICollection<IDocLink>
    {
        // Default Parameter
        [DispId(0)]
        IDocLink this[int index] { get; }

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IDocVersion Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }


        /// <summary>
        /// True when at least one link in the collection is modified. Save on the collection writes
        /// them out.
        /// </summary>
        [DispId(261)]
        Boolean IsModified { get; } // return true if at least one of the links is modified.

        /// <summary>
        /// Links point to a specific document version. FindDocLink searches by document when any
        /// version will do.
        /// </summary>
        [DispId(262)]
        IDocLink Add(IDocVersion Document);
        /// <summary>
        /// Looks up the link to exactly this version.
        /// </summary>
        [DispId(263)]
        IDocLink FindLink(IDocVersion Document);
        [DispId(264)]
        void Refresh();
        [DispId(265)]
        void Save();
        /// <summary>
        /// Same lookup as FindLink, but matched by document instead of by version.
        /// </summary>
        [DispId(272)]
        IDocLink FindDocLink(IDocument Document);
    }

    //-------------------------------------------------------------------------

    // See also "Working with File And Folder Objects"
    // and "Using The Connections Collection"
    // in the Developer's Guide

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("DFD2E8E5-9CAC-40A5-8FBF-23E4C73622AB")]
    [ComVisible(true)]
    public interface IDocManager
    {
        /// <summary>
        /// Gets th "pseudo" folder that contains references to all logical drvies
        /// of the system of client who is running the OMD application.
        /// </summary>
        [DispId(256)]
        IFolder MyComputer { get; }

        /// <summary>
        /// Sets and gets the path to the Mirror directory of the ChaosKernel system.
        /// This directory holds the currently checked out and opened documents, plus
        /// a copy of all project files.
        /// </summary>
        [DispId(257)]
        String MirrorPath { get; set; }

        /// <summary>
        /// Gets and sets the client required CALLBACK interface. The client application must provide
        /// implementations of the <see cref="IDocManagerCallback" /> interface to be able to customize some
        /// ChaosKernel API operations.
        /// </summary>
        /// <remarks>
        /// The ChaosKernel client application must set this property to a valid object
        /// before any other call to the ChaosKernel APi is made. Usual practice
        /// is to set it immediately after the creation of ChaosKernel DocManager.
        /// The client application has to provide implementations of the
        /// <see cref="IDocManagerCallback" /> interface.
        /// <para>
        /// <i><b>Example for the usage of mdaDocManagerCallback:</b></i>
        /// <para>
        /// Your application must implement the interface IDocManagerCallback.<br></br>
        /// Example:
        /// <para>
        /// class CMyApplication : IDocManagerCallback {<br></br>
        /// // Insert your code here.<br></br>
        /// }</para>
        /// </para>
        /// <para>
        /// Before any API call, you have to create a new object of your IDocManagerCallback implementation.<br></br>
        /// Example: </para>
        /// <para>
        /// IDocManager myDocManager = new dhd_omd_com.CDocManager(); //Instantiate the API object</para>
        /// <para>
        /// CMyApplication myDocManagerCallback = new CMyApplication();</para>
        /// </para>
        /// <para>
        /// And finally you have to pass the new IDocManangerCallback object via the API object to the API.<br></br>
        /// Example: </para>
        /// <para>
        /// myDocManager.Callback = myDocManagerCallback;</para>
        /// </para>
        /// <para>
        /// Now the API calls the methods of the IDocManagerCallback interface implementation of your application
        /// when displaying the metadata.</para>
        /// </remarks>
        [DispId(258)]
        IDocManagerCallback Callback { get; set; }

        /// <summary>
        /// Returns an IDocManagerCallback-Object, which was set up by running the OMD-program.
        /// Since omd uses several callback objects for different OpenMetadataBrowser operations,
        /// this function is usefull for some special cases only, e.g. it is possible to test, wheather
        /// the default callback object is in use or not, or is the "_pre"-Object in use.
        /// </summary>
        [DispId(259)]
        IDocManagerCallback CallbackObject { get; }

        /// <summary>
        /// If any extensions have been registered with ChaosKernel then a string list of them will be returned here.
        /// Extensions may be removed by setting the property equal to a list of Strings
        /// </summary>
        [DispId(260)]
        IChStrings SkipExtensions { get; set; }

        /// <summary>
        /// Can retrieve Extension property using a string with <see cref="SkipExtensions" />
        /// </summary>
        [DispId(261)]
        String SkipExtensionsStr { get; set; }


        /// <summary>
        /// Returns an IFolderItem object representing the location Path.
        /// </summary>
        [DispId(262)]
        IFolderItem FolderItemFromPath(String Path);

        /// <summary>
        /// Shuts down all Dms internal stuff proper, and releases 
        /// the DocManager object finally, e.g. DestroyConnect().
        /// </summary>
        [DispId(263)]
        void ShutDown();

        /// <summary>
        /// Get Desktop IFolder Object
        /// </summary>
        [DispId(264)]
        IFolder Desktop { get; }
        /// <summary>
        /// Gets MyDocuments IFolder Object
        /// </summary>
        [DispId(265)]
        IFolder MyDocuments { get; }

        /// <summary>
        /// Sets Licence-Key
        /// </summary>
        [DispId(272)]
        string LicenseKey { set; }

        /// <summary>
        /// Function to decrypt a string with a AES crypto key
        /// </summary>
        [DispId(273)]
        String LMAesDecrypt(String stringToDecrypt, String SymKey); //Returns clear-text string decrypted with SymKey AES crypto key

        /// <summary>
        /// Function to encrypt a string with a AES crypto key
        /// </summary>
        [DispId(274)]
        String LMAesEncrypt(string stringToEncrypt, String SymKey); //Returns encrypted string with SymKey AES crypto key

        /// <summary>
        /// 'Callback' Alternative function to be used e.g. _pre Callback
        /// Gets and sets the client required CALLBACK interface. The client application must provide
        /// implementations of the <see cref="IDocManagerCallback" /> interface to be able to customize some
        /// ChaosKernel API operations.
        /// </summary>
        /// <remarks>
        /// The ChaosKernel client application must set this property to a valid object
        /// before any other call to the ChaosKernel APi is made. Usual practice
        /// is to set it immediately after the creation of ChaosKernel DocManager.
        /// The client application has to provide implementations of the
        /// <see cref="IDocManagerCallback" /> interface.
        /// <para>
        /// <i><b>Example for the usage of mdaDocManagerCallback:</b></i>
        /// <para>
        /// Your application must implement the interface IDocManagerCallback.<br></br>
        /// Example:
        /// <para>
        /// class CMyApplication : IDocManagerCallback {<br></br>
        /// // Insert your code here.<br></br>
        /// }</para>
        /// </para>
        /// <para>
        /// Before any API call, you have to create a new object of your IDocManagerCallback implementation.<br></br>
        /// Example: </para>
        /// <para>
        /// IDocManager myDocManager = new dhd_omd_com.CDocManager(); //Instantiate the API object</para>
        /// <para>
        /// CMyApplication myDocManagerCallback = new CMyApplication();</para>
        /// </para>
        /// <para>
        /// And finally you have to pass the new IDocManangerCallback object via the API object to the API.<br></br>
        /// Example: </para>
        /// <para>
        /// myDocManager.Callback = myDocManagerCallback;</para>
        /// </para>
        /// <para>
        /// Now the API calls the methods of the IDocManagerCallback interface implementation of your application
        /// when displaying the metadata.</para>
        /// </remarks>
        [DispId(275)]
        IDocManagerCallback CallbackPre { get; set; }

        /// <summary>
        /// 'Callback' Alternative function to be used e.g. _pre Callback
        /// Returns an IDocManagerCallback-Object, which was set up by running the OMD-program.
        /// Since omd uses several callback objects for different OpenMetadataBrowser operations,
        /// this function is usefull for some special cases only, e.g. it is possible to test, wheather
        /// the default callback object is in use or not, or is the "_pre"-Object in use.
        /// </summary>
        [DispId(276)]
        IDocManagerCallback CallbackObjectPre { get; }

        /// <summary>
        /// Gets and sets the mode in which the Open Metadata Browser is to work
        /// </summary>
        [DispId(277)]
        CallbackCaseTypes CallbackCase { get; set; }


        /// <summary>
        /// Refreshes the log settings
        /// </summary>
        [DispId(278)]
        void RefreshLogging();

    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("30AF08D9-4B06-4465-86CB-B136D4A1DA66")]
    [ComVisible(true)]
    public interface IDocManagerCallback
    {
        /// <summary>
        /// This callback method is called by ChaosKernel to request the client for the document type to use.
        /// </summary>
        /// <remarks>
        /// The client is asked to choose one of the given (matching) document types to be used to display the metadata.
        /// If the client does not have any preferences, the first document type is the appropriate one to use.
        /// <para>
        /// If no matching document type could have been found for a given document or project, the <i>MatchingTypes</i> list would be empty.
        /// If the client did not specify any file extension for a new document type, the <i>Extension</i> parameter contains an empty String.</para>
        /// </remarks>
        /// <param name="Folder"><para>Set to the parent folder of the document or project.</para></param>
        /// <param name="DocName"><para>The name of the document (or project).</para></param>
        /// <param name="MatchingTypes"><para>Set to a list of <see cref="DocumentType" /> objects which match
        /// the document or project's name.</para></param>
        /// <param name="Config"><para>the metadata config object for the document</para></param>
        /// <param name="Abort"><para>If he client says aborted. A movement or isnert of a pasted document has to be canceled,
        /// and a linked document data teimplate can't be created.</para></param>
        [DispId(257)]
        IDocumentType DmSelectDocumentType(
            IFolder Folder, 
            string DocName, 
            IDocumentTypeList MatchingTypes,
            IMetadataConfig Config, 
            ref bool Abort);

        /// <summary>
        /// Called at the beginning of any long-running operation involving several steps.
        /// </summary>
        /// <returns><para>The CProgressMeter wich was created for the operation.</para></returns>
        [DispId(258)]
        IProgressMeter DmGetProgressMeter();
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D6A1EF71-7879-47A2-AD17-28C9C53B13E6")]
    [ComVisible(true)]
    public interface IDocNamePart
        : ICollection<IDocNamePartItem>
    {
        #region Interface IDocNamePart

        // Default Parameter
        [DispId(0)]
        IDocNamePartItem this[int index] { get; }

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }

        // Eigenschaften, die Objekte zurückgeben
        [DispId(258)]
        IDocNameParts Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IMetadataConfig Config { get; }

        // Eigenschaften, die zurückgegeben werden
        // Eigenschaften zur Kompatibilität
        [DispId(262)]
        string Name { get; set; }
        /// <summary>
        /// Fixed width of this name part. Expand and Truncate change it and pad or cut existing
        /// item values to match.
        /// </summary>
        [DispId(263)]
        int Length { get; set; }
        /// <summary>
        /// When true, values come from StartNumber to EndNumber rather than from the item list. The
        /// bounds are strings, so leading zeros keep their width.
        /// </summary>
        [DispId(264)]
        bool IsSequenceNumber { get; set; }
        [DispId(265)]
        string StartNumber { get; set; }

        [DispId(272)]
        string EndNumber { get; set; }


        // Sonstige Element (incl. Ereignisse)
        [DispId(273)]
        IDocNamePartItem Add(string ItemName, string Description);
        [DispId(274)]
        IDocNamePartItem Find(string NameToFind);
        [DispId(275)]
        void Refresh();
        [DispId(276)]
        void Delete();
        /// <summary>
        /// PaddingChar is passed as a string, although only a single padding character makes sense.
        /// PadToLeft decides which side receives it.
        /// </summary>
        [DispId(277)]
        void Expand(int NewLength, string PaddingChar, Boolean PadToLeft);
        [DispId(278)]
        void Truncate(int NewLength, Boolean TruncFromLeft);
        /// <summary>
        /// Checks a candidate value against the rules of this part, such as its length and its
        /// items or number range.
        /// </summary>
        [DispId(279)]
        Boolean IsValidPart(string Part);

        #endregion Interface IDocNamePart
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("063D85D5-34C5-44A6-B3F0-A648E27BA55A")]
    [ComVisible(true)]
    public interface IDocNamePartItem
    {
        #region Interface IDocNamePartItem

        // Parameterlose Eigenschaften
        [DispId(257)]
        IDocNamePart Parent { get; }
        [DispId(258)]
        IDocManager DocManager { get; }
        [DispId(259)]
        IConnection Connection { get; }
        [DispId(260)]
        IMetadataConfig Config { get; }

        // Eigenschaften, die zurückgegeben werden
        [DispId(261)]
        string Value { get; set; }
        [DispId(262)]
        string Description { get; set; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(263)]
        void Delete();
        [DispId(264)]
        void Refresh();

        #endregion Interface IDocNamePartItem
    }
    //-------------------------------------------------------------------------


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("CAC89A0C-E337-44FF-A03D-FA93ECECA3FC")]
    [ComVisible(true)]
    public interface IDocNameParts
        : ICollection<IDocNamePart>
    {
        #region Interface IDocNameParts

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }

        // Eigenschaften, die objekte zurückgeben
        [DispId(258)]
        IMetadataConfig Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IMetadataConfig Config { get; }

        // Default Parameter
        [DispId(0)]
        IDocNamePart this[int index] { get; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(262)]
        IDocNamePart Add(string NameToAdd);
        [DispId(263)]
        void Refresh();
        [DispId(264)]
        IDocNamePart Find(string NameToFind);

        #endregion Interface IDocNameParts
    }
    //-------------------------------------------------------------------------


    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("7D58FF42-7134-4DCE-894D-8DCDF68123AF")]
    [ComVisible(true)]
    public interface IDocNameRule
    {
        #region Interface IDocNameRule

        // Parameterlose Eigenschaften
        [DispId(257)]
        IDocumentType Parent { get; }
        [DispId(258)]
        IDocManager DocManager { get; }
        [DispId(259)]
        IConnection Connection { get; }
        [DispId(260)]
        IMetadataConfig Config { get; }

        // Eigenschaften, die Objekte zurückgeben
        [DispId(261)]
        IDocNameRuleParts Parts { get; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(262)]
        bool IsComplete();
        /// <summary>
        /// The sum of the part lengths. A file name must match it to pass IsValidName.
        /// </summary>
        [DispId(263)]
        int TotalLength();
        [DispId(264)]
        bool IsValidName(string FileName);
        [DispId(265)]
        void Refresh();

        #endregion Interface IDocNameRule
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("515708BD-0157-40E4-AB75-3EEA7481B717")]
    [ComVisible(true)]
    public interface IDocNameRulePart
    {
        #region Interface IDocNameRulePart

        // Parameterlose Eigenschaften
        [DispId(257)]
        IDocNameRuleParts Parent { get; }
        [DispId(258)]
        IDocManager DocManager { get; }
        [DispId(259)]
        IConnection Connection { get; }
        [DispId(260)]
        IMetadataConfig Config { get; }

        // Eigenschaften, die Objekte zurückgeben
        [DispId(261)]
        IDocNamePart Part { get; set; }

        // Eigenschaften, die zurückgegeben werden
        [DispId(262)]
        int Pos { get; set; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(263)]
        void Delete();
        [DispId(264)]
        void Refresh();

        #endregion Interface IDocNameRulePart
    }
    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("22D36096-57C9-436D-9DCC-27013A7A96CD")]
    [ComVisible(true)]
    public interface IDocNameRuleParts
        : ICollection<IDocNameRulePart>
    {
        #region Interface IDocNameRuleParts

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }

        // Eigenschaften, die Objekte zurückgeben
        [DispId(258)]
        IDocNameRule Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IMetadataConfig Config { get; }

        // Default Parameter
        [DispId(0)]
        IDocNameRulePart this[int index] { get; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(262)]
        IDocNameRulePart Add(IDocNamePart NamePart, int Position);
        [DispId(263)]
        void Refresh();

        #endregion Interface IDocNameRuleParts
    }
    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("AFF74E87-CE48-472C-828A-0F41CD1A7163")]
    [ComVisible(true)]
    public interface IDocTypeFolder
    {
        #region Interface IDocTypeFolder

        // Parameterlose Eigenschaften
        [DispId(256)]
        IDocTypeFolders Parent { get; }
        [DispId(257)]
        IDocManager DocManager { get; }
        [DispId(258)]
        IConnection Connection { get; }

        // Eigenschaften, die zurückgegeben werden
        [DispId(259)]
        string FullName { get; set; }
        [DispId(260)]
        string Description { get; set; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(261)]
        void Delete();
        [DispId(262)]
        void Refresh();

        #endregion Interface IDocTypeFolder
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("1933D146-A4D9-44E0-BD0E-4697FCC15F7F")]
    [ComVisible(true)]
    public interface IDocTypeFolders
        : ICollection<IDocTypeFolder>
    {
        #region Interface IDocTypeFolders

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }

        // Eigenschaften, die Objekte zurückgeben
        [DispId(258)]
        IDocumentType Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }

        // Default Parameter
        [DispId(0)]
        IDocTypeFolder this[int index] { get; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(261)]
        IDocTypeFolder Add(String FullName);
        [DispId(262)]
        IDocTypeFolder Find(String NameToFind);
        [DispId(263)]
        void Refresh();

        #endregion Interface IDocTypeFolders
    }
    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3B8C0AE4-A61B-4AA0-B3D5-CBCA2795B1F0")]
    [ComVisible(true)]
    public interface IDocTypeMetaTypes
        : ICollection<IMetaType>
    {
        #region Interface IDocTypeMetaTypes

        // Parameterlose Eigenschaften
        [DispId(257)]
        int Count { get; }
        // Eigenschaften, die Objekte zurückgeben
        [DispId(258)]
        IDocumentType Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IMetadataConfig Config { get; }

        // Default Parameter
        [DispId(0)]
        IMetaType this[int index] { get; }

        // Sonstige Element (incl. Ereignisse)
        [DispId(262)]
        void Add(IMetaType MetaType);
        [DispId(263)]
        IMetaType Find(string NameToFind);
        [DispId(264)]
        void Remove(IMetaType MetaType);
        [DispId(265)]
        void Refresh();

        #endregion Interface IDocTypeMetaTypes
    }

    //-------------------------------------------------------------------------

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("076F242B-A28C-4012-B4D4-6F5A93891093")]
    [ComVisible(true)]
    public interface IDocTypeSearchCriteria
        : ISearchCriteria
    {
        #region Interface IDocTypeSearchCriteria

        // Eigenschaften, die Objekte zurückgeben
        [DispId(257)]
        IDocumentType DocumentType { get; set; }

        #endregion Interface IDocTypeSearchCriteria
    }


    #endregion Schnittstellenbeschreibungen

}

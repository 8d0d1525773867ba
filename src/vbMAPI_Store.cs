/*
 * Declares the COM interface for one message store, exposing its identifiers, properties, root
 * folders and lookup of folders and items by entry ID, and raising OnNewMail through the delegate
 * declared after it.
 */
using System;
using System.Runtime.InteropServices;

[ComImport]
[Guid("D1E48D0C-9B06-4134-ADE1-E2D3CB952551")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface vbMAPI_Store {

	vbMAPI_Properties Properties { get; }

	vbMAPI_Property NamedProperties(
		string PropertySetGUID,
		object ID,
		EnumMAPIPropDataTypes DataType);

	string Name { get; }
	string MdbProvider { get; }
	string EntryID { get; }
	string SearchKey { get; }

	string GetDefaultFolderEntryID(
		EnumDefaultFolderType DefaultFolder);

	vbMAPI_Folder GetDefaultFolder(
		EnumDefaultFolderType DefaultFolder);

	vbMAPI_Session Session { get; }

	vbMAPI_MailItem GetItemFromID(string EntryID);

	vbMAPI_Folder GetFolderFromID(string EntryID);

	bool CompareEntryIDs(
		string EntryID1,
		string EntryID2);

	vbMAPI_Folder IPMRootFolder { get; }

	vbMAPI_Folder RootFolder { get; }

	void AbortSubmit(string EntryID);

	object MAPIOBJECT { get; }

	/// <summary>
	/// Raised from the COM side, and handlers receive a single entry ID string as the delegate
	/// below defines.
	/// </summary>
	event vbMAPI_StoreEvent_OnNewMail OnNewMail;

}

public delegate void vbMAPI_StoreEvent_OnNewMail(string EntryID);

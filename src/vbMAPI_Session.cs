/*
 * Declares the COM session interface: a caller logs on by profile, PST file or Exchange mailbox,
 * then reaches stores, folders, items, profiles and the address book through members that each
 * return another interop interface.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// ComImport with this Guid binds the declaration to an existing COM interface, and as a dual
/// interface its calls go through the vtable in declaration order, so members must keep their
/// order.
/// </summary>
[ComImport]
[Guid("73283D5E-0D8F-4B59-A3E4-AFA3FA6B5567")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface vbMAPI_Session {

	void LogOn(
		string ProfileName,
		string Password,
		bool ShowDialog,
		bool NewSession,
		int ParentWindowHandle,
		bool AllowOthers);

	void LogOnPSTStore(
		string FilePath,
		EnumPSTFileFormat Format,
		string DisplayName,
		string Password,
		EnumPSTEncryptionType Encryption);

	void LogOnExchangeMailbox(
		string User,
		string Server,
		bool EncryptConnection,
		bool IgnoreNoPF);

	vbMAPI_Stores Stores { get; }
	vbMAPI_Accounts Accounts { get; }
	vbMAPI_Options Options { get; }
	string ProfileName { get; }

	vbMAPI_Folder GetDefaultFolder(
		EnumDefaultFolderType DefaultFolder);

	vbMAPI_AddressEntry CurrentUser { get; }

	void OutlookSendReceiveAll();

	vbMAPI_MailItem GetItemFromID(
		string EntryID,
		string EntryIDStore);

	vbMAPI_Folder GetFolderFromID(
		string EntryID,
		string EntryIDStore);

	vbMAPI_Store GetStoreFromID(
		string EntryID,
		EnumOpenStoreFlags OpenFlags);

	bool CompareEntryIDs(
		string EntryID1,
		string EntryID2);

	vbMAPI_MailItem GetMessageFromMsgFile(
		string FilePath,
		bool blnCreateNew);

	vbMAPI_Profiles Profiles { get; }

	vbMAPI_OutlookSignatures OutlookSignatures { get; }

	vbMAPI_Store GetSharedMailbox(
		object NameOrAddressOrEntryIDOrObject,
		EnumCreateStoreFlags EntryIDFlags,
		EnumOpenStoreFlags OpenStoreFlags);

	vbMAPI_Folder GetSharedDefaultFolder(
		object NameOrAddressOrEntryIDOrObject,
		EnumDefaultFolderType DefaultFolder);

	object MAPIOBJECT { get; set; }

	void DeliverNow();

	vbMAPI_AddressBook AddressBook { get; }

}

// Stand-in for the outside MAPI library whose COM interfaces src/vbMAPI_*.cs declare: the types
// those files name but nothing declares, empty, so that the three files compile. Nothing calls them.
public interface vbMAPI_Accounts { }
public interface vbMAPI_Options { }
public interface vbMAPI_Folder { }
public interface vbMAPI_AddressEntry { }
public interface vbMAPI_MailItem { }
public interface vbMAPI_Profiles { }
public interface vbMAPI_OutlookSignatures { }
public interface vbMAPI_AddressBook { }
public interface vbMAPI_Properties { }
public interface vbMAPI_Property { }
public enum EnumPSTFileFormat { }
public enum EnumPSTEncryptionType { }
public enum EnumDefaultFolderType { }
public enum EnumOpenStoreFlags { }
public enum EnumCreateStoreFlags { }
public enum EnumMAPIPropDataTypes { }

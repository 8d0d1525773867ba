/*
 * Declares the COM collection of stores, which can be counted and enumerated, with lookup by index
 * or name plus the default store.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

[ComImport]
[Guid("31B5F72C-93C0-4EF4-9C48-E4609D3F1942")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface vbMAPI_Stores:IEnumerable {

	int Count { get; }

	vbMAPI_Store Item(
		object IndexOrName,
		int OpenFlags);

	vbMAPI_Store DefaultStore { get; }
	vbMAPI_Session Session { get; set; }

}

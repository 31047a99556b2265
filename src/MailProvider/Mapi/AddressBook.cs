/*
 * Shows the MAPI address book dialog for a window and turns the recipients the user picks into
 * MailAddress objects tagged To, Cc or Bcc. MAPIAddress returns a native array that is read one
 * element at a time and then released in the finally block. A failure to release it is also
 * recorded in the shared error list.
 */
using System;
using System.Runtime.InteropServices;
using DllExport.MailProvider.Common;
using DllExport.Mail;
using DllExport.Common;
using System.Collections.Generic;

namespace DllExport.MailProvider.Mapi
{
	/// <summary>
	/// MAPI address book.
	/// </summary>
	static class AddressBook
	{		
		/// <summary>
		/// Displays the MAPI address book.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="recipients">The recipients.</param>
		/// <param name="errors">The list of errors.</param>
		/// <returns>true if succeeded</returns>
		static internal bool SelectRecipients(IntPtr owner, out List<MailAddress> recipients, Errors errors)
		{
			int ret = 0;

			uint cRecipCount = 0;
			IntPtr pRecips = IntPtr.Zero;
            List<MailAddress> addresses = new List<MailAddress>();
			try
			{
				ret = MapiUtils.MAPIAddress(
					IntPtr.Zero,
					owner,
					null,
					(uint)MapiAddressFlags.MAPI_DIALOG,
					null,
					0,
					IntPtr.Zero,
					0,
					0,
					ref cRecipCount,
					ref pRecips
					);

				if (ret == 0)
				{
					// Elements are contiguous, so element i starts at pRecips plus i times
					// recipSize; a size of 24 would put element 2 at offset 48.
					int recipSize = Marshal.SizeOf(typeof(MapiRecipDesc));
					for (int i=0; i<cRecipCount; i++)
					{
						MapiRecipDesc recipient = (MapiRecipDesc)
							Marshal.PtrToStructure(
								pRecips + (i * recipSize), 
								typeof(MapiRecipDesc)
							);

                        // A null entryID gives an empty array even when eIDSize is nonzero, which
                        // skips Marshal.Copy.
                        byte[] entryId = new byte[recipient.entryID != IntPtr.Zero ? recipient.eIDSize : 0];
                        if (entryId.Length>0)
                        {
                            Marshal.Copy(recipient.entryID, entryId, 0, entryId.Length);
                        }
                        MailAddress newItem = new MailAddress(recipient.address, recipient.name, entryId);

						addresses.Add(newItem);
                        // Recipient classes other than these three leave AddressType at its
                        // default.
                        switch ((MapiRecipientType)recipient.recipClass)
						{
							case MapiRecipientType.MAPI_TO:
								newItem.AddressType = MailAddressType.To;
								break;
							case MapiRecipientType.MAPI_CC:
								newItem.AddressType = MailAddressType.Cc;
								break;
							case MapiRecipientType.MAPI_BCC:
								newItem.AddressType = MailAddressType.Bcc;
								break;
						}
					}
				    recipients = addresses;
				}
				else
				{
					MapiUtils.GetLastError(ret, errors);
                    recipients = null;
                    return false;
				}
			}
			finally
			{
				if (pRecips != IntPtr.Zero)
				{
					// The buffer is freed even if reading entries throws, and a failed free sets
					// recipients to null after a successful dialog.
					ret = MapiUtils.MAPIFreeBuffer(pRecips);
                    if (ret != 0)
                    {
                        MapiUtils.GetLastError(ret, errors);
                        recipients = null;
                    }
				}
			}

			// Success means the error list is empty, so errors already in it before the call also
			// make this return false.
			return errors.Count == 0;
		}
	}
}

using System;
using System.Collections.Generic;
using Redemption;
using DevExpress.Xpo;
using Gurock.SmartInspect;
using System.Windows.Forms;

namespace SynchPST
{
	public partial class clsSyncTask : XPObject
	{
		/// <summary>
		/// Builds the jobs for one folder path and adds them to myJobs. A folder job takes the
		/// place of message jobs. A delete job is added when no message needs copying, and a create
		/// job when there are no message jobs at all.
		/// </summary>
		private void GetJobsOfFolder(clsSyncFolder mySyncFolder)
		{
			SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "GetJobsOfFolder");
			SiAuto.Main.LogArray(Level.Debug, "Parameters", mySyncFolder.FolderName);

			try
			{
				RDOFolder rdoSourceFolder = null;
				RDOFolder rdoTargetFolder = null;

				// bolError is shared. The target folder is looked up only if the source lookup
				// raised no error, and nothing below runs after an error.
				rdoSourceFolder = GetFolderFromRdoStore(this.mySourceStore, mySyncFolder.FolderPath, false, 0, ref this.bolError);
				if (!this.bolError)
					rdoTargetFolder=GetFolderFromRdoStore(this.myTargetStore, mySyncFolder.FolderPath, false, 0, ref this.bolError);

				/* check if one of the folders is missing */

				if (!bolError)
				{
					if (rdoSourceFolder == null && rdoTargetFolder == null)
					{
						// Empty folders which exist in boths stores won't be checked.
						// Otherwise new empty folders will be created in the other
						// store for each subfolders which doesn't exist in source and in
						// target store
						bolLeftFolderCreated = true;
						bolRightFolderCreated = true;
					}
					else
					{
						bool bolSourceDeleted=false;
						bool bolTargetDeleted=false;

						bool bolDeleted = false;
						if(this.CheckDeletedItems)
							bolDeleted = this.WasFolderDeleted(mySyncFolder.FolderPath, ref bolSourceDeleted, ref bolTargetDeleted);

						clsJob folderJob;
						folderJob = new clsJob();
						// CheckFolderForDeletion or the creation branch below fills folderJob. It
						// is added to myJobs only in one of those two places.
						if (bolSourceDeleted || bolTargetDeleted)
						{
							CheckFolderForDeletion(mySyncFolder, folderJob, bolSourceDeleted, bolTargetDeleted, rdoSourceFolder, rdoTargetFolder);					
						}

						if (rdoSourceFolder != null)
						{
							mySyncFolder.SourceEntryId = rdoSourceFolder.EntryID;
							mySyncFolder.SourceStoreId = rdoSourceFolder.StoreID;
						}

						if (rdoTargetFolder != null)
						{
							mySyncFolder.TargetEntryId = rdoTargetFolder.EntryID;
							mySyncFolder.TargetStoreId = rdoTargetFolder.StoreID;
						}
						// A folder missing on one side still has its store there, so the last sync time
						// saved for the store pair is found when a deleted folder is checked.
						if (rdoSourceFolder == null)
							mySyncFolder.SourceStoreId = this.mySourceStore.EntryID;
						if (rdoTargetFolder == null)
							mySyncFolder.TargetStoreId = this.myTargetStore.EntryID;

						DateTime t1 = System.DateTime.Now;

						if (rdoSourceFolder != null)
						{
							SiAuto.Main.LogMessage(string.Format("Source: Getting Source Items of Folder '{0}'", mySyncFolder.FolderPath));
							GetEntries(true, mySyncFolder.SourceMessages, rdoSourceFolder);
							SiAuto.Main.LogMessage(string.Format("{0} items found in Source Folder", mySyncFolder.SourceMessages.Count));
						}
						// The target folder's items are read only if reading the source ones left
						// bolError clear.
						if (!bolError)
						{
							if (rdoTargetFolder != null)
							{
								SiAuto.Main.LogMessage(string.Format("Source: Getting Target Items of Folder '{0}'", mySyncFolder.FolderPath));
								GetEntries(false, mySyncFolder.TargetMessages, rdoTargetFolder);
								SiAuto.Main.LogMessage(string.Format("{0} items found in Target Folder", mySyncFolder.TargetMessages.Count));
							}
							if (mySyncFolder.SourceMessages != null)
								SiAuto.Main.LogDictionary(Level.Debug, "Source-Messages", mySyncFolder.SourceMessages);
							if (mySyncFolder.TargetMessages != null)
								SiAuto.Main.LogDictionary(Level.Debug, "Target Messages", mySyncFolder.TargetMessages);
							
							// Check for deleted Items, if active
							if (this.CheckDeletedItems)
							{
								CheckForDeletedItems(mySyncFolder, rdoSourceFolder, rdoTargetFolder);
							}

							List<clsJob> colTempJobs = new List<clsJob>();

							SiAuto.Main.LogMessage("Source: Entries are checked for action");
							CheckMessagesForAction(mySyncFolder.SourceMessages, mySyncFolder.TargetMessages, colTempJobs, mySyncFolder, this.mySourceStore, this.myTargetStore, false);

							SiAuto.Main.LogMessage("Target: Entries are checked for action");
							// Order matters here. The first pass marks every target message it
							// pairs as Skip, so this reverse pass acts only on target messages the
							// first pass didn't settle.
							CheckMessagesForAction(mySyncFolder.TargetMessages, mySyncFolder.SourceMessages, colTempJobs, mySyncFolder, this.myTargetStore, this.mySourceStore, true);

							bool bolIsMailFolder = false;

							// default item type 0 = mail item, 6 = post item
							if (rdoSourceFolder != null)
							{
                                if (rdoSourceFolder.DefaultItemType == rdoDefaultItemType.olMailItem ||
                                    rdoSourceFolder.DefaultItemType == rdoDefaultItemType.olPostItem)
                                    bolIsMailFolder = true;
							}
							else
							{
                                // rdoTargetFolder is not null here: the case of both folders
                                // missing is handled above, so one of them exists.
                                if (rdoTargetFolder.DefaultItemType == rdoDefaultItemType.olMailItem ||
                                    rdoTargetFolder.DefaultItemType == rdoDefaultItemType.olPostItem)
                                    bolIsMailFolder = true;
							}

							if(bolIsMailFolder)
							{
								// This runs after both action passes because it only looks at
								// messages whose action is still Skip or Unassigned.
								if (SyncDirection == eSyncDirection.ToRight || SyncDirection == eSyncDirection.TwoWay)
								{
									SiAuto.Main.LogMessage("Source: Checking for Changes of Unread State");
									CheckMessagesForChangesOfUnreadState(mySyncFolder.SourceMessages, mySyncFolder.TargetMessages, colTempJobs, false, mySyncFolder, rdoSourceFolder, rdoTargetFolder);
								}

								if (SyncDirection == eSyncDirection.ToLeft || SyncDirection == eSyncDirection.TwoWay)
								{
									SiAuto.Main.LogMessage("Target: Checking for Changes of Unread State");
									CheckMessagesForChangesOfUnreadState(mySyncFolder.TargetMessages, mySyncFolder.SourceMessages, colTempJobs, true, mySyncFolder, rdoTargetFolder, rdoSourceFolder);
								}
							}

							// Any Get or Push job means a message still needs copying, and that
							// keeps the folder.
							if (bolDeleted)
							{
								// remove folder delete jobs if only "external" actions exists
								foreach (clsJob myTempJob in colTempJobs)
								{
									if (bolCancel)
										break;
									if (bolDeleted)
									{
										switch (myTempJob.Action)
										{
											case clsGlobal.wisAction.Get:
											case clsGlobal.wisAction.Push:
												bolDeleted = false;
												break;
										}
									}
								}
							}

							if (bolDeleted)
							{
								// The folder job replaces all message jobs of this folder, and
								// colTempJobs is dropped.
								myJobs.Add(folderJob);
							}
							else
							{
								foreach (var item in colTempJobs)
								{
									myJobs.Add(item);								
								}

								if (colTempJobs.Count == 0 && (rdoSourceFolder == null || rdoTargetFolder == null))
								{
									// folder is available on one side but not on the other side

									bool bolDoCreation = false;

									if (SyncDirection == eSyncDirection.ToRight || SyncDirection == eSyncDirection.TwoWay)
									{
										if (rdoTargetFolder == null)
										{
											bolDoCreation = true;
										}
									}
									if (SyncDirection == eSyncDirection.ToLeft || SyncDirection == eSyncDirection.TwoWay)
									{
										if (rdoSourceFolder == null)
										{
											bolDoCreation = true;
										}
									}

									if (bolDoCreation)
									{
										folderJob.Folder = new clsSyncFolder();
										if (rdoSourceFolder == null)
										{
											folderJob.Action = clsGlobal.wisAction.CreateFolderSource;
											folderJob.Folder.TargetEntryId = rdoTargetFolder.EntryID;
											folderJob.Folder.TargetStoreId = rdoTargetFolder.StoreID;
										}
										// Exactly one folder is null here, so only one of these
										// two branches runs.
										if (rdoTargetFolder == null)
										{
											folderJob.Action = clsGlobal.wisAction.CreateFolderTarget;
											folderJob.Folder.SourceEntryId = rdoSourceFolder.EntryID;
											folderJob.Folder.SourceStoreId = rdoSourceFolder.StoreID;
										}
										folderJob.FolderPath = mySyncFolder.FolderPath;
										folderJob.Proceed = true;

										// now add job
										myJobs.Add(folderJob);
									}
								}
							}
						}
					}
				}

				clsUtilities.ReleaseCOMIfNotNull(rdoSourceFolder);
				rdoSourceFolder = null;
				clsUtilities.ReleaseCOMIfNotNull(rdoTargetFolder);
				rdoTargetFolder = null;

				clsUtilities.GCCleanup();
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "GetJobsOfFolder");
			}
		}

		/// <summary>
		/// The folder being deleted must exist, because its EntryID is read. A deleted source (its
		/// path is in DeletedTargetFolders) gives DeleteFolderTarget; otherwise the result is
		/// DeleteFolderSource. When both flags are set, only the target folder is deleted.
		/// ShouldBeDeleted then makes AnalyzeMessageAction consider unmatched messages for Delete.
		/// </summary>
		private void CheckFolderForDeletion(clsSyncFolder mySyncFolder, clsJob myFolderJob, bool bolSourceDeleted, bool bolTargetDeleted, RDOFolder rdoSourceFolder, RDOFolder rdoTargetFolder)
		{
			SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "CheckFolderForDeletion");
			SiAuto.Main.LogString(Level.Debug, "FolderPath", mySyncFolder.FolderPath);
			try
			{
				if (this.CheckDeletedItems)
				{
					// delete job for folder

					myFolderJob.Folder = new clsSyncFolder();
					if (bolSourceDeleted)
					{
						myFolderJob.Action = clsGlobal.wisAction.DeleteFolderTarget;
						myFolderJob.Folder.TargetEntryId = rdoTargetFolder.EntryID;
						myFolderJob.Folder.TargetStoreId = rdoTargetFolder.StoreID;
					}
					else
					{
						myFolderJob.Action = clsGlobal.wisAction.DeleteFolderSource;
						myFolderJob.Folder.SourceEntryId = rdoSourceFolder.EntryID;
						myFolderJob.Folder.SourceStoreId = rdoSourceFolder.StoreID;
					}
					myFolderJob.FolderPath = mySyncFolder.FolderPath;
					myFolderJob.Proceed = true;
					mySyncFolder.ShouldBeDeleted = true;
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "CheckFolderForDeletion");
			}
		}

		/// <summary>
		/// This sets the flags only to true and never clears them, so callers pass both as false.
		/// DeletedTargetFolders counts only for ToRight and TwoWay, and DeletedSourceFolders only
		/// for ToLeft and TwoWay.
		/// </summary>
		private bool WasFolderDeleted(string strFolderPath, ref bool bolSourceDeleted, ref bool bolTargetDeleted)
		{
			SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "WasFolderDeleted");
			SiAuto.Main.LogArray(Level.Debug, "Parameters", strFolderPath);

			bool bolRtn = false;
			try
			{
				if (this.SyncDirection == eSyncDirection.ToRight || this.SyncDirection == eSyncDirection.TwoWay)
				{
					if (this.DeletedTargetFolders.Contains(strFolderPath))
					{
						bolSourceDeleted = true;
						bolRtn = true;
					}
				}
				if (this.SyncDirection == eSyncDirection.ToLeft || this.SyncDirection == eSyncDirection.TwoWay)
				{
					if (this.DeletedSourceFolders.Contains(strFolderPath))
					{
						bolTargetDeleted = true;
						bolRtn = true;
					}
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "WasFolderDeleted");
			}

			return bolRtn;
		}

		/// <summary>
		/// This function includes/excludes messages with a unread flag difference to the correspondening
		/// message in the other folder. The sub is called twice for the Source->Target synchronization and
		/// for the Target->Source synchronization </summary>
		/// <param name="bolReverse"> Flag that shows if the action of the message and its correspondent is switched (Source &lt;-&gt; Target) 
		/// </param>
		private void CheckMessagesForChangesOfUnreadState(Dictionary<string, clsMessage> mySourceMessages, Dictionary<string, clsMessage> myTargetMessages, List<clsJob> colJobs, bool bolReverse, clsSyncFolder mySyncFolder, RDOFolder rdoSourceFolder, RDOFolder rdoTargetFolder)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "CheckMessagesForChangesOfUnreadState");
			SiAuto.Main.LogBool(Level.Debug, "bolReverse", bolReverse);

			try
			{
				if (rdoSourceFolder != null)
				{
					// A key in this saved list counts as unread at the time it was saved. A
					// message whose Unread value differs from that has changed state since.
					List<String> lstUnreadSourceMessages = clsSyncFolder.GetSavedSubjects(this.SyncTaskName, mySyncFolder.FolderPath, mySyncFolder.SourceEntryId, mySyncFolder.SourceStoreId, mySyncFolder.TargetEntryId, mySyncFolder.TargetStoreId, true);
					// There is nothing to compare when there are no saved keys or no messages on
					// the other side.
					if (lstUnreadSourceMessages.Count > 0 && myTargetMessages.Count > 0)
					{
						foreach (string strCurrentSubject in mySourceMessages.Keys)
						{
							clsMessage mySourceMessage = mySourceMessages[strCurrentSubject];
							if (mySourceMessage.Action == clsGlobal.wisAction.Skip || mySourceMessage.Action == clsGlobal.wisAction.Unassigned)
							{
								bool bolCurrentIsUnread = false;
								if (lstUnreadSourceMessages.Contains(strCurrentSubject))
									bolCurrentIsUnread = true;

								if (mySourceMessage.Unread != bolCurrentIsUnread)
								{
									clsMessage myTargetMessage;
									try
									{
										// A missing key throws; the exception is caught and
										// treated as no counterpart.
										myTargetMessage = myTargetMessages[strCurrentSubject];
									}
									catch
									{
										myTargetMessage = null;
									}
									if (myTargetMessage != null)
									{
										// Acts only when the two copies differ now; if they
										// already agree, nothing is done.
										if (mySourceMessage.Unread != myTargetMessage.Unread)
										{
											// match source -> target
											mySourceMessage.CorrespondentMessage = myTargetMessage;

											// switch action, because the message isn't directly checked
											// don't want to show the flags conflict screen now
											myTargetMessage.Action = clsGlobal.wisAction.UnreadStateChanged;

											// The action is Push in the forward pass and Get in
											// the reverse one. CheckDirection may still turn it
											// into Skip, and only a non-Skip action gets a job.
											mySourceMessage.Action = clsGlobal.wisAction.Push;
											if (bolReverse == true)
											{
												if (mySourceMessage.Action == clsGlobal.wisAction.Push)
													mySourceMessage.Action = clsGlobal.wisAction.Get;
											}
											CheckDirection(mySourceMessage);

											if (mySourceMessage.Action != clsGlobal.wisAction.Skip)
											{
												SetMessageAction(mySourceMessages, myTargetMessages, colJobs, bolReverse, mySyncFolder, mySourceMessage);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "CheckMessagesForChangesOfUnreadState");
			}
		}

		private void CheckMessagesForAction(Dictionary<string, clsMessage> mySourceMessages, Dictionary<string, clsMessage> myTargetMessages, List<clsJob> colTempJobs, clsSyncFolder mySyncFolder, RDOStore rdoStoreSource, RDOStore rdoStoreTarget, bool bolReverse)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "CheckMessagesForAction");
			SiAuto.Main.LogArray(Level.Debug, "Parameters", bolReverse);

			try
			{
				int iSourceMessagesNumber = mySourceMessages.Count;
				int iTargetMessagesNumber = myTargetMessages.Count;

				this.ShowActionProgress(!bolReverse, mySyncFolder.FolderName, mySourceMessages.Count, ProgressType.Action);

				// validate the correct reading of the time for the source-target combination
				string strSyncStoreCombination = string.Format("{0}{1}{2}", mySyncFolder.SourceStoreId, "||", mySyncFolder.TargetStoreId);
				// The last sync time is kept per ordered store pair, "sourceId||targetId". The
				// reverse pass looks up "targetId||sourceId".
				if (bolReverse)
					strSyncStoreCombination = string.Format("{0}{1}{2}", mySyncFolder.TargetStoreId, "||", mySyncFolder.SourceStoreId);
				DateTime datLastSynchronizationDate = clsHelpers.GetLastSynchronizationDateOfFolder(strSyncStoreCombination, mySyncFolder.FolderPath);
				// The time is converted to UTC before it is compared with message times in
				// AnalyzeMessageAction and CheckLastModificationTime.
				datLastSynchronizationDate = datLastSynchronizationDate.ToUniversalTime();

				/* check all messages in source folder for changes to target folder */
				int iCurrentItemCount = 0;
				// ProceedCurrentMessage changes only the messages' fields. Adding or removing keys
				// during this loop would throw.
				foreach (string strMessageSubject in mySourceMessages.Keys)
				{
					if (this.bolCancel)
						break;

					iCurrentItemCount += 1;

					this.ProceedCurrentMessage(rdoStoreSource, rdoStoreTarget, strMessageSubject, mySourceMessages, myTargetMessages, colTempJobs, bolReverse, mySyncFolder, datLastSynchronizationDate, iTargetMessagesNumber);

					// Progress is reported every 10 items and at the last one; for example, 25
					// items report at 10, 20 and 25. DoEvents lets UI events run, including any
					// that set bolCancel, which is checked at the top of the loop.
					if ((iCurrentItemCount % 10) == 0 || iCurrentItemCount == iSourceMessagesNumber)
					{
						this.OnProgressGesamtHandler(String.Format(Properties.Resources.X0ofXXareExamined, iCurrentItemCount, iSourceMessagesNumber));
						this.OnProgressValueHandler(iCurrentItemCount);
						Application.DoEvents();
					}
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "CheckMessagesForAction");
			}
		}
		private void ProceedCurrentMessage(RDOStore rdoStoreSource, RDOStore rdoStoreTarget, string strMessageSubject, Dictionary<string, clsMessage> mySourceMessages, Dictionary<string, clsMessage> myTargetMessages, List<clsJob> colTempJobs, bool bolReverse, clsSyncFolder mySyncFolder, DateTime datLastSynchronizationDate, int intTargetMessagesNumber)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "ProceedCurrentMessage");
			SiAuto.Main.LogArray(Level.Debug, "Parameters", strMessageSubject);
			try
			{
				clsMessage myCurrentMessage;
				clsMessage myTargetMessage = null;

				myCurrentMessage = mySourceMessages[strMessageSubject];

				// A Skip here means the message is already settled, for example paired in the
				// first pass or dropped by the filter.
				if (myCurrentMessage.Action != clsGlobal.wisAction.Skip)
				{
					if (myTargetMessages.ContainsKey(strMessageSubject))
					{
						myTargetMessage = myTargetMessages[strMessageSubject];
					}

					// A filtered-out message takes its counterpart with it, so the reverse pass
					// doesn't copy that one either.
					if (CheckProFilter(myCurrentMessage))
					{
						AnalyzeMessageAction(rdoStoreSource, rdoStoreTarget, bolReverse, mySyncFolder, datLastSynchronizationDate, myCurrentMessage, myTargetMessage);
					}
					else
					{
						myCurrentMessage.Action = clsGlobal.wisAction.Skip;
						SiAuto.Main.LogDebug("Message skipped because of Pro Filter!");
						if (myTargetMessage != null)
							myTargetMessage.Action = clsGlobal.wisAction.Skip;
					}

					// This runs for every message not skipped on entry. SetMessageAction adds no
					// job when the outcome is Skip.
					SetMessageAction(mySourceMessages, myTargetMessages, colTempJobs, bolReverse, mySyncFolder, myCurrentMessage);
				}
				else
				{
					SiAuto.Main.LogDebug("Message skipped!");
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "ProceedCurrentMessage");
			}
		}

		private void SetMessageAction(Dictionary<string, clsMessage> mySourceMessages, Dictionary<string, clsMessage> myTargetMessages, List<clsJob> colTempJobs, bool bolReverse, clsSyncFolder mySyncFolder, clsMessage myCurrentMessage)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "SetMessageAction");
			try
			{
				if (myCurrentMessage.Action != clsGlobal.wisAction.Skip)
				{
					// decide which items should be compared for comparing!
					clsJob myJob = new clsJob();
					// Jobs always see the source side as Message and SourceMessages. In the
					// reverse pass the current message comes from the target side, so the pair is
					// swapped. For an unmatched message, Message is then null and
					// CorrespondingMessage holds it.
					if (bolReverse)
					{
						// switch variables
						myJob.Message = myCurrentMessage.CorrespondentMessage;
						myJob.CorrespondingMessage = myCurrentMessage;
						myJob.SourceMessages = myTargetMessages;
						myJob.TargetMessages = mySourceMessages;
					}
					else
					{
						myJob.Message = myCurrentMessage;
						myJob.CorrespondingMessage = myCurrentMessage.CorrespondentMessage;
						myJob.SourceMessages = mySourceMessages;
						myJob.TargetMessages = myTargetMessages;
					}
					myJob.Action = myCurrentMessage.Action;
					myJob.FolderPath = mySyncFolder.FolderPath;
					myJob.Proceed = true;
					myJob.Folder = mySyncFolder;

					// Currently we add only 1 job for this message/change...
					colTempJobs.Add(myJob);
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "SetMessageAction");
			}
		}

		private void AnalyzeMessageAction(RDOStore rdoStoreSource, RDOStore rdoStoreTarget, bool bolReverse, clsSyncFolder mySyncFolder, DateTime datLastSynchronizationDate, clsMessage myCurrentMessage, clsMessage myTargetMessage)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "AnalyzeMessageAction");

			try
			{
				// With a counterpart the two messages are compared. Without one, the message is
				// copied to the other side, or deleted when its folder is being deleted.
				if (myTargetMessage != null)
				{
					CompareItems(rdoStoreSource, rdoStoreTarget, mySyncFolder, datLastSynchronizationDate, myCurrentMessage, myTargetMessage);
				}
				else
				{
					/* check, if the folder is on the other side available or not */
					/* if folder is missing, the deleted option should not be used */

					if (mySyncFolder.ShouldBeDeleted)
					{
						/* message might have been created after folder had been deleted */
						/* then a delete wouldn't make sense */

						if (myCurrentMessage.LastModificationTime > datLastSynchronizationDate)
						{
							// This could be because the item was created after the entire folder was already deleted on the other side
							// what do you want to do? undelete the folder? or delete the message?
							if (myCurrentMessage.LastModificationTime == datLastSynchronizationDate)
							{
								// item was created after the last sync.
								// most of the times therefor now sync is run without doing anything after the first sync
								myCurrentMessage.Action = clsGlobal.wisAction.Delete;
							}
						}
						else
						{
							// item was created before the last synchronization
							// in this sync the item should be deleted on the other side, because the user deleted is already there
							myCurrentMessage.Action = clsGlobal.wisAction.Delete;
						}
					}

					/* message was not found in other folder, should we copy message? */

					if (bolReverse)
					{
						// left in one direction synchronization shouldn't delete things from the server (right)
						// they should not be deleted anyway because message should not have been found for the left side)
						if (SyncDirection == eSyncDirection.ToLeft)
						{
							// In ToLeft the reverse pass never deletes, and in ToRight the forward
							// pass never does. Skip is not final here: the check below turns it
							// into a copy.
							if (myCurrentMessage.Action == clsGlobal.wisAction.Delete)
							{
								myCurrentMessage.Action = clsGlobal.wisAction.Skip;
							}
						}
					}
					else
					{
						if (SyncDirection == eSyncDirection.ToRight)
						{
							if (myCurrentMessage.Action == clsGlobal.wisAction.Delete)
								myCurrentMessage.Action = clsGlobal.wisAction.Skip;
						}
					}

					// Every outcome other than Delete, including an action set earlier, becomes a
					// copy: Get in the reverse pass, Push in the forward one. CheckDirection then
					// has the last word.
					if (myCurrentMessage.Action != clsGlobal.wisAction.Delete)
					{
						//copy source to target
						if (bolReverse)
						{
							myCurrentMessage.Action = clsGlobal.wisAction.Get;
						}
						else
						{
							myCurrentMessage.Action = clsGlobal.wisAction.Push;
						}
						CheckDirection(myCurrentMessage);
					}
					else
					{
						// Item doesn't exist in target, so there is no need to delete the message
						// Conclusion: message should not be deleted
					}
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "AnalyzeMessageAction");
			}

		}

		private void CompareItems(RDOStore rdoStoreSource, RDOStore rdoStoreTarget, clsSyncFolder mySyncFolder, DateTime datLastSynchronizationDate, clsMessage myCurrentMessage, clsMessage myTargetMessage)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "CompareItems");

			try
			{
				/* checking time and last modification time */
				if (myCurrentMessage.LastModificationTime != myTargetMessage.LastModificationTime)
				{
					RDOMail mySourceMessage = null;
					RDOMail myTargetRDOMessage = null;

					// This is reached only when the modification times differ. Each message is
					// opened by EntryID in its own store.
					mySourceMessage = clsOutlookHelpers.GetMessageFromStore(rdoStoreSource, myCurrentMessage.EntryId);
					myTargetRDOMessage = clsOutlookHelpers.GetMessageFromStore(rdoStoreTarget, myTargetMessage.EntryId);

					// If either message can't be opened, neither action changes. The target is not
					// marked Skip, so the reverse pass meets it again.
					if (mySourceMessage != null && myTargetRDOMessage != null)
					{
						if (CompareDetailsOfItems(mySourceMessage, myTargetRDOMessage))
						{
							CheckLastModificationTime(rdoStoreSource, rdoStoreTarget, mySyncFolder, datLastSynchronizationDate, myCurrentMessage, myTargetMessage);
						}
						else
						{
							// items are different..
							// Dont do anything ...

							myCurrentMessage.Action = clsGlobal.wisAction.Skip;
							myTargetMessage.Action = clsGlobal.wisAction.Skip;
						}
					}
					else
					{
						SiAuto.Main.LogDebug("Source or Target item was not found.");
					}

					clsUtilities.ReleaseCOMIfNotNull(mySourceMessage);
					mySourceMessage = null;
					clsUtilities.ReleaseCOMIfNotNull(myTargetRDOMessage);
					myTargetRDOMessage = null;
				}
				else
				{
					// target and current are the same
					myCurrentMessage.Action = clsGlobal.wisAction.Skip;
					myTargetMessage.Action = clsGlobal.wisAction.Skip;
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "CompareItems");
			}
		}

		private void CheckLastModificationTime(RDOStore rdoStoreSource, RDOStore rdoStoreTarget, clsSyncFolder mySyncFolder, DateTime datLastSynchronizationDate, clsMessage myCurrentMessage, clsMessage myTargetMessage)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "CheckLastModificationTime");
			try
			{
				// A message changed on both sides since the last sync is a conflict; otherwise the
				// newer copy wins. Example: last sync 10:00, source 11:00 and target 09:00 give
				// Push. Source 11:00 and target 10:30 go to CheckConflict.
				if (myCurrentMessage.LastModificationTime > datLastSynchronizationDate && myTargetMessage.LastModificationTime > datLastSynchronizationDate)
				{
					CheckConflict(rdoStoreSource, rdoStoreTarget, mySyncFolder, myCurrentMessage, myTargetMessage);
				}
				else
				{
					if (myCurrentMessage.LastModificationTime > myTargetMessage.LastModificationTime)
					{
						myCurrentMessage.Action = clsGlobal.wisAction.Push;
					}
					else
					{
						myCurrentMessage.Action = clsGlobal.wisAction.Get;
					}
				}
				// check if there drections are needed (outbox, drafts, etc.)
				CheckDirection(myCurrentMessage);

				// Match the target
				myCurrentMessage.CorrespondentMessage = myTargetMessage;

				// Marking the counterpart as settled stops the reverse pass from adding a second
				// job for this pair.
				myTargetMessage.Action = clsGlobal.wisAction.Skip;
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "CheckLastModificationTime");
			}
		}

		private void CheckConflict(RDOStore rdoStoreSource, RDOStore rdoStoreTarget, clsSyncFolder mySyncFolder, clsMessage myCurrentMessage, clsMessage myTargetMessage)
		{
			SiAuto.Main.EnterMethod(Level.Debug, "CheckConflict");
			try
			{
				// Without Pro, no action is set here and the message keeps the one it had.
				if (clsLicenseInformation.IsPro)
				{
					if (this.ProSettingGeneralResolveConflictsManually)
					{
						// WhatShouldBeKept goes to the dialog by ref. Once it holds Source or
						// Target, later conflicts of this task take that branch without asking.
						switch (this.WhatShouldBeKept)
						{
							case clsGlobal.KeepAlways.DontKnow:
								clsGlobal.KeepAlways KeepAlways;
								using (var frmShowDifferences = new frmShowDifferences())
								{
									KeepAlways = frmShowDifferences.ChooseCurrentItem(myCurrentMessage, myTargetMessage, mySyncFolder, ref this.WhatShouldBeKept, rdoStoreSource, rdoStoreTarget);
								}

								// Any answer but Source, DontKnow included, means Get.
								if (KeepAlways == clsGlobal.KeepAlways.Source)
								{
									myCurrentMessage.Action = clsGlobal.wisAction.Push;
								}
								else
								{
									myCurrentMessage.Action = clsGlobal.wisAction.Get;
								}
								break;
							case clsGlobal.KeepAlways.Source:
								myCurrentMessage.Action = clsGlobal.wisAction.Push;
								break;
							case clsGlobal.KeepAlways.Target:
								myCurrentMessage.Action = clsGlobal.wisAction.Get;
								break;
						}
					}
					else
					{
						// set action depending on changed item
						if (myCurrentMessage.LastModificationTime > myTargetMessage.LastModificationTime)
						{
							// The times differ here because CompareItems checks them, so Get means
							// the target copy is newer.
							myCurrentMessage.Action = clsGlobal.wisAction.Push;
						}
						else
						{
							myCurrentMessage.Action = clsGlobal.wisAction.Get;
						}
					}
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(Level.Debug, "CheckConflict");
			}
		}
	}
}

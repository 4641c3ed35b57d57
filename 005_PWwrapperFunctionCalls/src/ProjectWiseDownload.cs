using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Classes;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Log;
using GenericHelperFunctions = Bratenix.Common.Classes.GenericHelperFunctions;

namespace PWwrapper.FunctionCalls {
	public static class ProjectWiseDownload {
		private static int                _fileExistsCount;
		/// <summary>
		/// Shared across calls and only emptied by ClearDocuments or ResetCollectedFilesOnDms, so
		/// collected documents pile up until one of them is called.
		/// </summary>
		private static List<BratenixDocument> _documents = new();

		/// <summary>
		/// Download files from DMS
		/// </summary>
		/// <param name="dataSourceHandle"></param>
		/// <param name="selectedDatasourceWithSettings"></param>
		/// <param name="documents"></param>
		/// <param name="progress"></param>
		/// <param name="cancelToken"></param>
		/// <returns></returns>
		public static bool DownloadFiles(IntPtr dataSourceHandle, SettingsImportForm.DatasourceWithSettings selectedDatasourceWithSettings, List<BratenixDocument> documents, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken) {
			var path = "";
			// Downloads go through the activated data source, so nothing is attempted when
			// activation by handle fails.
			if (PWConnection.aaApi_ActivateDatasourceByHandle(dataSourceHandle) == IntPtr.Zero) {
				return false;
			}

			BratenixDocument doc;
			var             taskProgress = new TaskProgress();
			for (var i = 0; i < documents.Count; i++) {
				doc  = documents[i];
				path = Path.GetDirectoryName(doc.DmsFilePath);

				//create missing directories on disk
				if (doc.IsReference) {
					//Create references pathes so that the path can be written to .xr file
					var sourcePathArray = Path.GetDirectoryName(doc.DmsFilePath).Split('\\');
					// Builds the folder chain one segment at a time, e.g. "C:\A\B" creates "C:\",
					// "C:\A\", "C:\A\B\" in turn; path ends up as the deepest folder created here,
					// with a trailing backslash.
					if (sourcePathArray.Length > 0) {
						var createPath = sourcePathArray[0] + "\\";
						for (var j = 1; j < sourcePathArray.Length; j++) {
							createPath += sourcePathArray[j] + "\\";
							if (!Directory.Exists(createPath)) {
								try {
									Directory.CreateDirectory(createPath);
									path = createPath;
								} catch {
									//ignored
								}
							}
						}
					}
				}

				// Covers non-reference documents and reference folders that already existed;
				// creation failures are swallowed and then surface as a failed download.
				if (!Directory.Exists(path)) {
					try {
						Directory.CreateDirectory(path);
					} catch {
						//ignored
					}
				}

				if (PWDocument.DownloadDocument(doc.ProjectID, doc.ID, path, out var newDocPath)) {
					WriteMetadataFile(newDocPath, doc, selectedDatasourceWithSettings);

					//Write reference (.xr) file
					if (doc.References != null && doc.References.Count > 0) {
						try {
							// The .xr file sits next to doc.DmsFilePath, not newDocPath, and is
							// written in code page 1252 so paths with non-ASCII characters match
							// that encoding.
							using (var sw = new StreamWriter(doc.DmsFilePath + ".xr", false, Encoding.GetEncoding(1252))) {
								// Forces "." as decimal separator on the current thread and leaves
								// it set after the method returns, which affects later number
								// formatting on this thread.
								var culInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
								culInfo.NumberFormat.NumberDecimalSeparator = ".";
								Thread.CurrentThread.CurrentCulture         = culInfo;

								StringBuilder sb = null;
								sb = new StringBuilder(500);

								foreach (var childDoc in doc.References) {
									//append the relative path to referenced file from current parent document
									var refPath = GenericHelperFunctions.FileManage.MakeRelativePath(Path.GetDirectoryName(childDoc.ParentDocument.DmsFilePath), Path.GetDirectoryName(childDoc.DmsFilePath));
									refPath = Path.Combine(refPath, Path.GetFileName(childDoc.FileName));

									sb.Append(string.Format($@"({'"'}MSPACE{'"'} "));
									// Backslashes are doubled because the path is written inside a
									// quoted string in the .xr line.
									sb.Append(string.Format(@"{1}{0}{1} ", refPath.Replace(@"\", @"\\"), '"'));
									sb.Append(string.Format("({0} {1} {2}) ", "0.000000", "0.000000", "0.000000")); //double dxOrg, double dyOrg, double dzOrg,
									sb.Append(string.Format("{0} {1} {2} ", "1.000000", "1.000000", "1.000000"));    //double dDxVec, double dDyVec, double dDzVec,
									sb.Append(string.Format("{0} ", "0.000000"));                                   //double dAngle
									sb.Append(string.Format("{1}{0}{1})", "0", '"'));                               //int iClip)
									sb.Append(Environment.NewLine);
								}

								sw.WriteLine(sb);

								sw.Close();
							}
						} catch (Exception) {
							// ignored
						}
					}

					if (progress != null) {
						// Integer percentage of documents started, e.g. document 3 of 8 reports
						// 37; 100 is only reported after the loop.
						taskProgress.Progress       = i * 100 / documents.Count;
						taskProgress.Text           = doc.FileName;
						taskProgress.DownLoadedFile = newDocPath;
						progress.Report(taskProgress);
						// Cancellation is only checked when a progress reporter is supplied and
						// only after a successful download.
						if (cancelToken != null) {
							if (cancelToken.IsCancellationRequested) {
								return false;
							}
						}
					}
				} else {
					// Failures are shown through the data source error dialog and the loop carries
					// on; the message values are not used further.
					var errDict = PWMessage.ShowPWError();

					var message = errDict.Where(x => x.Key == "Message").First();
					var _       = errDict.Where(x => x.Key == "Detail").First();
				}
			}

			taskProgress.Progress = 100;
			taskProgress.Text     = "";
			progress?.Report(taskProgress);
			return true;
		}

		/// <summary>
		/// Download files from DMS
		/// </summary>
		/// <param name="selectedDatasourceWithSettings"></param>
		/// <param name="targetFolder"></param>
		/// <param name="documents"></param>
		/// <returns></returns>
		public static bool DownloadFiles(SettingsImportForm.DatasourceWithSettings selectedDatasourceWithSettings, string targetFolder, List<BratenixDocument> documents) {
			// No progress, cancellation or folder creation here, and the result is true even when
			// every download fails.
			for (var i = 0; i < documents.Count; i++) {
				var doc = documents[i];
				if (PWDocument.DownloadDocument(doc.ProjectID, doc.ID, targetFolder, out var newDocPath)) {
					WriteMetadataFile(newDocPath, doc, selectedDatasourceWithSettings);
				}
			}

			return true;
		}

		/// <summary>
		/// Download files from DMS
		/// </summary>
		/// <param name="selectedDatasourceWithSettings"></param>
		/// <param name="documents"></param>
		/// <param name="progress"></param>
		/// <returns></returns>
		public static bool DownloadFiles(SettingsImportForm.DatasourceWithSettings selectedDatasourceWithSettings, List<BratenixDocument> documents, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken) {
			BratenixDocumentSet folder;

			var             taskProgress = new TaskProgress();
			string          path         = "";
			BratenixDocument doc;
			for (var i = 0; i < documents.Count; i++) {
				doc = documents[i];
				//exclude document sets (folders)
				if (doc is BratenixDocumentSet {IsDocumentSet: true} bratenixDocumentSet) {
					folder = bratenixDocumentSet;
					continue; //only store local path for documents, not folders
				} else {
					path = Path.GetDirectoryName(doc.DmsFilePath);
				}

				//create missing directories on disk
				if (doc.IsReference) {
					//Create references pathes so that the path can be written to .xr file
					var sourcePathArray = Path.GetDirectoryName(doc.DmsFilePath).Split('\\');
					if (sourcePathArray.Length > 0) {
						var createPath = sourcePathArray[0] + "\\";
						for (var j = 1; j < sourcePathArray.Length; j++) {
							createPath += sourcePathArray[j] + "\\";
							if (!Directory.Exists(createPath)) {
								try {
									Directory.CreateDirectory(createPath);
									path = createPath;
								} catch {
									//ignored
								}
							}
						}
					}
				}

				string path_error = "";


				// path is the folder taken from DmsFilePath, so callers must have set DmsFilePath
				// to the local target beforehand.
				if (PWDocument.DownloadDocument(doc.ProjectID, doc.ID, path, out var newDocPath)) {
					if (!string.IsNullOrEmpty(newDocPath)) {
						// The path returned by the download replaces DmsFilePath, so the .xr file
						// and later steps use the actual local file name.
						doc.DmsFilePath = newDocPath;
						WriteMetadataFile(newDocPath, doc, selectedDatasourceWithSettings);

						//Write reference (.xr) file
						if (doc.References != null && doc.References.Count > 0) {
							try {
								using (var sw = new StreamWriter(doc.DmsFilePath + ".xr", false, Encoding.GetEncoding(1252))) {
									var culInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
									culInfo.NumberFormat.NumberDecimalSeparator = ".";
									Thread.CurrentThread.CurrentCulture         = culInfo;

									StringBuilder sb = null;
									sb = new StringBuilder(500);

									foreach (var childDoc in doc.References) {
										//append the relative path to referenced file from current parent document
										var refPath = GenericHelperFunctions.FileManage.MakeRelativePath(Path.GetDirectoryName(childDoc.ParentDocument.DmsFilePath), Path.GetDirectoryName(childDoc.DmsFilePath));
										refPath = Path.Combine(refPath, Path.GetFileName(childDoc.FileName));

										sb.Append(string.Format($@"({'"'}MSPACE{'"'} "));
										sb.Append(string.Format(@"{1}{0}{1} ", refPath.Replace(@"\", @"\\"), '"'));
										sb.Append(string.Format("({0} {1} {2}) ", "0.000000", "0.000000", "0.000000")); //double dxOrg, double dyOrg, double dzOrg,
										sb.Append(string.Format("{0} {1} {2} ", "1.000000", "1.000000", "1.000000"));    //double dDxVec, double dDyVec, double dDzVec,
										sb.Append(string.Format("{0} ", "0.000000"));                                   //double dAngle
										sb.Append(string.Format("{1}{0}{1})", "0", '"'));                               //int iClip)
										sb.Append(Environment.NewLine);
									}

									sw.WriteLine(sb);

									sw.Close();
								}
							} catch (Exception) {
								// ignored
							}
						}
					}
				} else {
					Logging.Write("");
					Logging.Write($"DownloadDocument ERROR: Document [Name: {doc.FileName}, ProjID: {doc.ProjectID}, DocID:{doc.ID}]", false);
					Logging.Write($"DownloadDocument ERROR: DMS [URL: {doc.URL}]", false);
					Logging.Write($"DownloadDocument ERROR: Local [Path: {path}]", false);

					var errDict = PWMessage.ShowPWError();

					// Relies on the error dictionary having at least three entries; positions 1
					// and 2 are joined into the message shown in progress.
					path_error = path_error + errDict.ElementAt(1).Value + ", " + errDict.ElementAt(2).Value;
					Logging.Write(path_error + "\n", false);
				}

				if (progress != null) {
					// Reported for failed downloads too, so the caller sees every document;
					// newDocPath may be empty or null then.
					taskProgress.Progress       = i * 100 / documents.Count;
					taskProgress.Text           = doc.Name;
					taskProgress.DownLoadedFile = newDocPath;
					if (path_error!="")
						taskProgress.Message = path_error;

					progress.Report(taskProgress);
					if (cancelToken != null) {
						if (cancelToken.IsCancellationRequested) {
							return false;
						}
					}
				}
			}

			taskProgress.Progress = 100;
			taskProgress.Text     = "";
			progress?.Report(taskProgress);

			return true;
		}


		public static bool DownloadFilesCreatingFoldersRecursively(IntPtr dataSourceHandle, SettingsImportForm.DatasourceWithSettings selectedDatasourceWithSettings, string targetFolder, BratenixPWProject.BratenixPWProjectItem project, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken) {
			// The data source must be activated before the shared DownloadFiles overload runs,
			// since that overload does not activate it itself.
			if (PWConnection.aaApi_ActivateDatasourceByHandle(dataSourceHandle) == IntPtr.Zero) {
				return false;
			}

			var taskProgress = new TaskProgress();

			try {
				if (!Directory.Exists(targetFolder)) {
					Directory.CreateDirectory(targetFolder);
				}

				if (Directory.Exists(targetFolder)) {
					//Download the files from the current folder
					for (var i = 0; i < project.Documents.Count; i++) {
						var doc = project.Documents[i];
						// Places every document flat in targetFolder so the download overload puts
						// it there; subfolders come from SubProjects, not from DMS paths.
						doc.DmsFilePath = Path.Combine(targetFolder, Path.GetFileName(doc.FileName));
					}

					// A false result means cancellation, so recursion stops there.
					if (!DownloadFiles(selectedDatasourceWithSettings, project.Documents, progress, cancelToken)) {
						return false;
					}

					//For every subfolder, run this method recursively
					foreach (var subProject in project.SubProjects) {
						var newTargetFolder = Path.Combine(targetFolder, subProject.Name);
						if (!DownloadFilesCreatingFoldersRecursively(dataSourceHandle, selectedDatasourceWithSettings, newTargetFolder, subProject, progress, cancelToken)) {
							return false;
						}
					}
				}
			} catch (Exception e) {
				throw e;
			}

			return true;
		}

		/// <summary>
		/// For every {BratenixDocument} in the list, check if the {DmsFilePath} is a valid local path, otherwise set new path
		/// </summary>
		/// <param name="targetFolder"></param>
		/// <param name="documents"></param>
		/// <returns></returns>
		public static int MakeDownloadPathAndCheckIfExistsLocally(string targetFolder, List<BratenixDocument> documents) {
			var fileExistsCount = 0;

			foreach (var doc in documents) {
				var rootPath = "";
				if (doc.IsReference) {
					// Finds the leading folder segments shared with the parent's DMS path, e.g.
					// parent "P\A\x" and ref "P\B\y" share "P\", so the ref lands under
					// targetFolder\B.
					var parentPath          = Path.GetDirectoryName(doc.ParentDocument.GetSystemProperty("DOC_PROP_PATH")).Split('\\');
					var sourcePathArray     = Path.GetDirectoryName(doc.DmsFilePath).Split('\\');
					if (sourcePathArray.Length > 1 && parentPath.Length > 1) {
						for (var i = 0; i < parentPath.Length && i < sourcePathArray.Length; i++) {
							if (parentPath[i] != sourcePathArray[i]) {
								break;
							}

							rootPath = rootPath + parentPath[i] + "\\";
						}
					}

					// Both arrays need more than one segment for a common root; otherwise rootPath
					// stays empty and the full directory is kept under targetFolder.
					var targetPath = Path.GetDirectoryName(doc.DmsFilePath.Substring(rootPath.Length));
					var newPath    = Path.Combine(targetFolder, targetPath, Path.GetFileName(doc.FileName));
					doc.DmsFilePath = newPath;
					if (File.Exists(newPath)) {
						fileExistsCount++;
					}

					// References are counted here but their own references are not remapped.
					continue;
				} else {
					var newPath = Path.Combine(targetFolder, Path.GetFileName(doc.FileName));
					doc.DmsFilePath = newPath;
					if (File.Exists(newPath)) {
						fileExistsCount++;
					}
				}

				//check if downloaded file has references and if these are still valid
				if (doc.HasReferences) {
					if (doc.References != null && doc.References.Count > 0) {
						foreach (var childDoc in doc.References) {
							rootPath = "";
							var parentPath = Path.GetDirectoryName(doc.GetSystemProperty("DOC_PROP_PATH")).Split('\\');
							var sourcePathArray = Path.GetDirectoryName(childDoc.DmsFilePath).Split('\\');
							if (parentPath.Length > 1 && sourcePathArray.Length > 1) {
								for (var i = 0; i < parentPath.Length && i < sourcePathArray.Length; i++) {
									if (parentPath[i] != sourcePathArray[i]) {
										break;
									}

									rootPath = rootPath + parentPath[i] + "\\";
								}
							}

							// Child reference paths are remapped the same way but not counted as
							// existing files.
							var targetPath = Path.GetDirectoryName(childDoc.DmsFilePath.Substring(rootPath.Length));
							var newPath    = Path.Combine(targetFolder, targetPath, Path.GetFileName(childDoc.FileName));
							childDoc.DmsFilePath = newPath;
						}
					}
				}
			}

			return fileExistsCount;
		}

		/// <summary>
		/// Returns the shared static total rather than a local sum, so results from earlier calls
		/// carry over.
		/// </summary>
		public static int CheckFilesAndFoldersRecursively(int existsCount, string targetFolder, BratenixPWProject.BratenixPWProjectItem project) {
			var fileExistsCount = existsCount;
			try {
				var newTargetFolder = Path.Combine(targetFolder, project.Name);

				if (Directory.Exists(newTargetFolder)) {
					var count = MakeDownloadPathAndCheckIfExistsLocally(newTargetFolder, project.Documents);
					fileExistsCount = fileExistsCount + count;
					_fileExistsCount = _fileExistsCount + fileExistsCount;

                    foreach (var subProject in project.SubProjects) {
                        // The recursive result is discarded; subfolder counts reach the caller
                        // only through the static total.
                        CheckFilesAndFoldersRecursively(0, newTargetFolder, subProject);
                    }
                } else {
					_fileExistsCount = _fileExistsCount + fileExistsCount;
				}
			} catch (Exception e) {
				throw e;
			}

			return _fileExistsCount;
		}

		public static void ClearDocuments() {
			_documents = new List<BratenixDocument>();
		}

		/// <summary>
		/// Adds to the shared list rather than starting a new one, so callers must reset it first
		/// to avoid duplicates from a previous run.
		/// </summary>
		public static List<BratenixDocument> CollectFilesOnDmsRecursively(BratenixPWProject.BratenixPWProjectItem project, bool includeRefs) {
			if (project == null) {
				return _documents;
			}

			project.UpdateDocuments(true, includeRefs);
			foreach (var doc in project.Documents) {
				_documents.Add(doc);
			}

			if (project.SubProjects != null) {
				foreach (var subProject in project.SubProjects) {
					CollectFilesOnDmsRecursively(subProject, includeRefs);
				}
			}

			return _documents;
		}

		public static void ResetCollectedFilesOnDms() {
			_documents = new List<BratenixDocument>();
		}

		/// <summary>
		/// Write all metadata from document to .md file 
		/// </summary>
		/// <param name="targetFile"></param>
		/// <param name="document"></param>
		/// <param name="selectedDatasourceWithSettings"></param>
		/// <returns></returns>
		public static bool WriteMetadataFile(string targetFile, BratenixDocument document, SettingsImportForm.DatasourceWithSettings selectedDatasourceWithSettings) {
			// The .md file is named after the downloaded file plus ".md", e.g. "plan.dgn" becomes
			// "plan.dgn.md", unless the path already ends in ".md".
			if (Path.GetExtension(targetFile.ToLower()) != ".md") {
				targetFile += ".md";
			}

			var ini = new IniFile(targetFile);
			try {
				ini.CreateNewIniFile(targetFile);
			} catch (Exception) {
				return false;
			}

			try {
				ini.IniWriteHeader(targetFile);
			} catch (Exception) {
				return false;
			}

			if (selectedDatasourceWithSettings.XMLDatasource != null && selectedDatasourceWithSettings.XMLDatasource.DocumentTypes != null) {
				// Only the first document type whose environment matches this document is used for
				// mapping.
				var docType = selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.PWEnvironment == document.Environment).FirstOrDefault();
				if (docType != null) {
					foreach (var mapping in docType.Mappings) {
						var value = "";
						if (mapping.FromDocSet && document.ParentDocumentSet != null) {
							//Check if the metadata is based on Folder attributes
							var property = document.ParentDocumentSet.Attributes.Where(x => x.Name == mapping.Value).FirstOrDefault();
							if (property != null) {
								value = property.Value;
							}
						} else {
							//get the property
							var property = document.Attributes.Where(x => x.Name == mapping.Value).FirstOrDefault();
							if (property != null)
								value = property.Value;
						}

						//Check for lookups matching the property
						if (docType.Lookups != null) {
							// Only the first lookup that matches wins: an exact match replaces the
							// whole value, a contains-lookup replaces only the matched part.
							var result = docType.Lookups.Where(x => x.LookupProperty == mapping.Tag).ToList();
							if (result != null && result.Count > 0) {
								foreach (var lookup in result) {
									// Null lookup values are set to empty in the shared settings
									// object so the comparison and Contains below do not fail.
									if (lookup.LookupValue == null) {
										lookup.LookupValue = "";
									}

									if (lookup.LookupValue == value) {
										value = lookup.ReplacementValue;
										break;
									} else if (lookup.ValueContains) {
										if (value.Contains(lookup.LookupValue)) {
											value = value.Replace(lookup.LookupValue, lookup.ReplacementValue);
											break;
										}
									}
								}
							}
						}

						ini.IniWriteString("Metadata", mapping.Tag, value);
					}
				} else {
					//Add all metadata without filter task
					foreach (var property in document.Attributes) {
						ini.IniWriteString("Metadata", property.Name, property.Value);
					}
				}

				if (docType != null) {
					ini.IniWriteString("Document", "DocType", docType.Name);
				}

				return true;
			}

			// Nothing beyond the header is written when no XML data source or document types are
			// configured, and the result is false.
			return false;
		}
	}
}

using Bratenix.PWwrapper;
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls {
	public class ProjectWiseConnection {
		/// <summary>
		/// Connect for upload
		/// </summary>
		/// <param name="isPWInstalled"></param>
		/// <returns>List of Datasources</returns>
		public static List<DataSourceInfo> LoadProjectWiseDataSources(out bool isPWInstalled) {
			// Stays empty when the data source layer fails to initialize, so callers get an empty
			// list and the out flag tells them why.
			var result = new List<DataSourceInfo>();
			isPWInstalled = BratenixConnection.Initialize();
			if (isPWInstalled) {
				var list         = PWConnection.GetDataSources();
				var listViewName = PWConnection.GetDataSourcesViewName();
				// Assumes the view-name list is index-aligned with the data-source list and at
				// least as long; a shorter view list would throw here.
				for (var i = 0; i < list.Count; i++) {
					var info = new DataSourceInfo(listViewName[i], list[i]);
					result.Add(info);
				}
			}

			return result;
		}
	}
}

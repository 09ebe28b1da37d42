/*
 * Wraps the application's isolated storage with small helpers: save a memory stream to a file,
 * read a whole file back into a memory stream, check whether a file exists, and delete a file.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;


namespace halmavs2015
{
	internal static class FileSystemUtils
	{
		/// <summary>
		/// Каталог для сохранения настроек и игрового контента
		/// </summary>
		public static string Folder
		{
			// Folder is always empty, so Path.Combine(Folder, fn) in the exists and delete helpers
			// resolves to fn itself, the same name Save and load use directly.
			get { return "";
			}
			private set { }
		}

		public static void Save(MemoryStream ms, string fn)
		{
			// CreateFile replaces any existing file. Because ms is rewound to 0 before the copy,
			// the whole stream is written whatever its position was on entry.
			using (IsolatedStorageFileStream fs = IsolatedStorageFile.GetUserStoreForApplication().CreateFile(fn))
			{
                ms.Position = 0;
                fs.Position = 0;
                ms.CopyTo(fs);
                fs.Flush();
			}
		}

        /// <summary>
        /// Reads the entire file into memory and closes it before returning. The returned stream is
        /// rewound to 0 and belongs to the caller. A missing file makes OpenFile throw, which is
        /// why the callers shown check IsFileExist first.
        /// </summary>
        public static MemoryStream load(string fn)
        {
            IsolatedStorageFile fl = IsolatedStorageFile.GetUserStoreForApplication();
            MemoryStream ms = new MemoryStream();
            using (FileStream fs = fl.OpenFile(fn, FileMode.Open))
            {
                fs.CopyTo(ms);
            }
            ms.Position = 0;
            return ms;
        }

		public static bool IsFileExist(string fn)
		{
			return IsolatedStorageFile.GetUserStoreForApplication().FileExists(Path.Combine(Folder, fn));
		}

		public static void DeleteFile(string fn)
		{
			IsolatedStorageFile fl = IsolatedStorageFile.GetUserStoreForApplication();

			if (fl.FileExists(Path.Combine(Folder, fn)))
				fl.DeleteFile(Path.Combine(Folder, fn));
		}
	}
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ethos {
	public class Article {
		private IList<String> articles = new List<string>();

		public Article(IList<String> theArticles) {
			// Keeps the caller's list by reference, so Clear and Add also change that list.
			this.articles = theArticles;
		}

		public IList<String> Articles {
			get {
				return this.articles;
			}
		}

		public void Clear() {
			this.articles.Clear();
		}

		public void AddArticle(String theArticle) {
			this.articles.Add(theArticle);
		}

		public void RemoveArticle(String theArticle) {
			this.articles.Remove(theArticle);
		}

		/// <summary>
		/// BustArticles moves a leading article from the configured list to the end of the passed string
		/// and encloses the moved article in parenthesis.
		/// </summary>
		/// <param name="iStr">iStr is the string to process.</param>
		/// <returns>new string with leading articles moved and appended.</returns>
		public String BustArticles(string iStr) {
			String s = iStr;
			int i;

			// Only the first word is tested; a string without a space is returned unchanged.
			i = iStr.IndexOf(" ", 0, iStr.Length);
			if (i != -1) {
				String b = iStr.Substring(0, i);
				foreach (String article in this.Articles) {
					// Comparison ignores case, and the article keeps its original casing, e.g.
					// "The Band" becomes "Band (The)".
					if (b.ToUpper().Equals(article.ToUpper())) {
						s = iStr.Substring(i + 1, iStr.Length - i - 1) + " (" + b + ")";
						break;
					}
				}
			}
			return s;
		}
	}
}

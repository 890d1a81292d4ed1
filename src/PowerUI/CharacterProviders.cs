using System.Collections.Generic;
using Nitro;
using InputEvents;

namespace PowerUI{
	
	/// <summary>
	/// Static container for character providers. These are events which are capable of releasing the actual dynamic content elements.
	/// They sometimes also provide a place to download the content from.
	/// </summary>
	
	public static class CharacterProviders{
		
		private static bool Started;
		
		/// <summary>List of registered character providers.</summary>
		public static List<CharacterProvider> Providers;
		
		/// <summary>
		/// Sets up the dynamic character providers for emoji.
		/// </summary>
		public static void Setup(){
			
			// Prevent recalling:
			if(Started){
				return;
			}
			
			// Set before registering, so any later call returns at once and the three defaults are
			// added only once.
			Started=true;
			
			// Register stuff:
			Add(new CharacterProvider(169,174)); // U+00A9 to U+00AE
			Add(new CharacterProvider(8252,12953)); // U+203C to U+3299
			Add(new CharacterProvider(126980,128704)); // U+1F004 to U+1F6C0
			
		}
		
		/// <summary>
		/// Adds the given provider to the list and sorts it.
		/// </summary>
		/// <param name="provider">The provider to add.</param>
		public static void Add(CharacterProvider provider){
			
			if(Providers==null){
				// The first Add creates the list. Until then, SearchFor and FindFor treat the
				// state as "nothing registered".
				Providers=new List<CharacterProvider>(1);
				Providers.Add(provider);
				return;
			}
			
			int index=InsertIndex(provider);
			
			// Add:
			Providers.Insert(index,provider);
			
		}
		
		/// <summary>
		/// Keeps Providers in ascending MinimumID order. A new provider goes before any with an
		/// equal MinimumID. Example: with minima 169 and 8252, adding 1000 returns index 1.
		/// </summary>
		public static int InsertIndex(CharacterProvider provider){
			// Else insert it into the list:
			int num=provider.MinimumID;
			int len=Providers.Count;
			
			for(int i=0;i<len;i++){
				
				// Grab:
				if(Providers[i].MinimumID>=num){
					return i;
				}
				
			}
			
			return len;
		}
		
		/// <summary>
		/// Finds the first provider which handles codes in the given range.
		/// </summary>
		/// <param name="code">The code to look for.</param>
		/// <returns>The index of the provider; returns -1 if it wasn't found.</returns>
		public static int SearchFor(int code){
			
			if(Providers==null){
				return -1;
			}
			
			int count=Providers.Count;
			
			for(int i=0;i<count;i++){
				
				CharacterProvider provider=Providers[i];
				
				// The first match in list order wins, so with overlapping ranges the lower
				// MinimumID (or the newest on a tie) is chosen.
				if(code>=provider.MinimumID && code<=provider.MaximumID){
					// This is the one!
					return i;
				}
				
			}
			
			// Not found.
			return -1;
		}
		
		/// <summary>
		/// Finds the first provider which handles codes in the given range.
		/// </summary>
		/// <param name="code">The code to look for.</param>
		/// <returns>The provider.</returns>
		public static CharacterProvider FindFor(int code){
			
			if(Providers==null){
				return null;
			}
			
			int index=SearchFor(code);
			
			if(index==-1){
				return null;
			}
			
			CharacterProvider provider=Providers[index];
			
			if(provider.MaximumID>=code){
				// This is the one!
				return provider;
			}
			
			return null;
			
		}
		
		public static void Find(DynamicCharacter character){
			
			int charcode=character.Charcode;
			
			// Find the provider:
			CharacterProvider provider=FindFor(charcode);
			
			// Codes outside every registered range are ignored, and no image is requested for
			// them.
			if(provider==null){
				return;
			}
			
			// Found it!
			provider.Find(character);
			
		}
		
	}
	
}

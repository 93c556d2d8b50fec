/*
 * Carries a navigation's source and target scenes plus an untyped context; AppController loads the
 * level whose build index equals ToScene.
 */
using System;

	public class SceneNavigationEventArgs:EventArgs
	{		
			Scene _fromScene;		
			Scene _toScene;		
			object _context;
			
			public SceneNavigationEventArgs ()
			{
			}
			
			public Scene FromScene {
				get{ return _fromScene; }
				set{ _fromScene = value; }
			}
		
			public Scene ToScene {
				get{ return _toScene; }
				set{ _toScene = value; }			
			}
		
			public object Context {
				get{ return _context; }
				set{ _context = value; }
			}
	}	

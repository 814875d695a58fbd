/*
 * Loads game settings from data/FallBingo.ini as CSV, leaving IsReady false when reading fails or
 * the row count differs.
 */
using System.Drawing;

using Yanesdk.Ytl;
using Yanesdk.System;

namespace FallBingo
{
	class Config
	{
		public readonly Point CagePos = new Point();
		public readonly bool IsReady;
		public readonly string TextureDefFile;
		public readonly int SelectLine;
		public readonly int Speed;

		public Config()
		{
			var reader = new CSVReader();
			if(reader.Read("data/FallBingo.ini") != YanesdkResult.NoError)
				return;

			var data = reader.CsvData;
			// Rows in order: cage x and y, select line, fall speed, texture definition file;
			// int.Parse throws on a value that is not a number.
			if( data.Count != 4 )
				return;
			int index = 0;
			CagePos.X = int.Parse(data[index][0]);
			CagePos.Y = int.Parse(data[index][1]);
			++index;
			SelectLine = int.Parse(data[index][0]);
			++index;
			Speed = int.Parse(data[index][0]);
			++index;
			TextureDefFile = data[index++][0];
		    this.IsReady = true;
				
		}
	}
}

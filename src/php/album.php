<?php
include 'inc/ethosCommons.inc.php';
$sepFirst = '<TH>';
$sepLast = '</TH>';
foreach (rows('SELECT * FROM eth_albums WHERE ID = ?', array(isset($_GET['id']) ? $_GET['id'] : 0)) as $album)
{
	catClass($album);
	echo cover($album->ID) . "<TABLE>%ALBUM_ATTRIBUTES</TABLE><BR/>\n";
	echo "<DIV CLASS=\"TRACKLISTCONTAINER\"><TABLE CELLSPACING=\"0\">\n<TR>%TRACK_FIELDS</TR>\n";
	foreach (rows("SELECT * FROM eth_tracks WHERE ALBUM_ID = ? ORDER BY $trackOrder", array($album->ID)) as $i => $track)
		echo "<TR CLASS=\"TRACKLIST" . ($i % 2) . "\">%TRACK_ATTRIBUTES</TR>\n";
	echo "</TABLE></DIV>\n";
}
?>
<BR/><A HREF="catalog.php" CLASS="BACK2MAIN">Back to the catalog</A>

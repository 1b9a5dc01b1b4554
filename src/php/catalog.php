<?php
include 'inc/ethosCommons.inc.php';
$sepFirst = '<TH>';
$sepLast = '</TH>';
echo "<TABLE>\n<TR><TH></TH>%ALBUM_FIELDS</TR>\n";
$sepFirst = '<TD>';
$sepLast = '</TD>';
$lastMark = '';
foreach (rows("SELECT * FROM eth_albums ORDER BY $albumOrder") as $album)
{
	// Anchor for the index marks: the first letter when sorted by album or artist, else the value.
	$mark = strtoupper(trim($album->{'%ALBUM_SORT_CRITERION1'}));
	if ('%ALBUM_SORT_CRITERION1' == 'Album' || '%ALBUM_SORT_CRITERION1' == 'Artist')
		$mark = ctype_alpha(substr($mark, 0, 1)) ? substr($mark, 0, 1) : '#';
	$anchor = ($mark != $lastMark) ? "<A NAME=\"$mark\"></A>" : '';
	$lastMark = $mark;
	echo "<TR CLASS=\"" . catClass($album) . "\"><TD>$anchor<A HREF=\"album.php?id=$album->ID\">" . cover($album->ID) . "&gt;</A></TD>%ALBUM_ATTRIBUTES</TR>\n";
}
echo "</TABLE>\n";
?>

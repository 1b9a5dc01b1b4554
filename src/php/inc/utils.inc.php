<?php
// Runs a query with its parameters and gives the rows as objects, their values escaped for HTML.
function rows($sql, $params = array())
{
	global $db;
	$stmt = $db->prepare($sql);
	$stmt->execute($params);
	$rows = $stmt->fetchAll(PDO::FETCH_OBJ);
	foreach ($rows as $row)
		foreach ($row as $name => $value)
			$row->$name = htmlspecialchars($value);
	return $rows;
}

// Seconds as m:ss, or h:mm:ss from one hour on.
function formatTime($seconds)
{
	$seconds = (int) $seconds;
	if ($seconds >= 3600)
		return sprintf('%d:%02d:%02d', intdiv($seconds, 3600), intdiv($seconds, 60) % 60, $seconds % 60);
	return sprintf('%d:%02d', intdiv($seconds, 60), $seconds % 60);
}

// ORDER BY list from column => direction pairs; an empty column (no second criterion) is left out.
function orderBy($sort)
{
	$parts = array();
	foreach ($sort as $column => $direction)
		if ($column != '')
			$parts[] = "`$column` $direction";
	return implode(', ', $parts);
}

// CSS class of the album's category (CAT0 is the first one); the category index is replaced by its
// name, eth_categories numbering the categories from 1.
function catClass($album)
{
	global $useCat;
	if (!$useCat)
		return 'NOCAT';
	$index = $album->Category;
	$cat = ($index < 0) ? array() : rows('SELECT NAME FROM eth_categories WHERE ID = ?', array($index + 1));
	$album->Category = $cat ? $cat[0]->NAME : '';
	return ($index < 0) ? 'NOCAT' : 'CAT' . $index;
}

// Thumbnail of the album when album pictures were exported and it has one.
function cover($id)
{
	global $imageExt;
	$file = "thumbs/$id.$imageExt";
	if ($imageExt == 'none' || !file_exists(dirname(__DIR__) . '/' . $file))
		return '';
	return "<IMG CLASS=\"COVER\" SRC=\"$file\"/>";
}

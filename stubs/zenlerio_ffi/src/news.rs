//! News kept in a directory, and app updates. Nothing here can reach a server: what would
//! download answers with the Network error, as an offline client does, and the rest works on the
//! files in the directory (feed.bin, saved.bin, read.txt, settings.bin, images/).

use std::fs;
use std::path::{Path, PathBuf};

use crate::api::buf;
use crate::core::NETWORK;
use crate::ffi::*;
use crate::wire::{encode, encode_vec, Reader, Writer};

#[derive(Clone)]
struct Settings {
    disabled: Vec<String>,
    languages: Vec<String>,
    muted: Vec<String>,
    data_saver: bool,
    full_articles: bool,
    custom: Vec<String>,
}

fn read_settings(r: &mut Reader) -> Settings {
    Settings {
        disabled: r.seq(|r| r.string()), languages: r.seq(|r| r.string()), muted: r.seq(|r| r.string()),
        data_saver: r.bool(), full_articles: r.bool(), custom: r.seq(|r| r.string()),
    }
}

fn write_settings(w: &mut Writer, s: &Settings) {
    w.strings(&s.disabled);
    w.strings(&s.languages);
    w.strings(&s.muted);
    w.bool(s.data_saver);
    w.bool(s.full_articles);
    w.strings(&s.custom);
}

#[derive(Clone)]
enum Block {
    Text(i32, String),
    List(Vec<String>),
    Pair(String, String),
}

#[derive(Clone)]
struct Article {
    id: String,
    source: String,
    category: String,
    title: String,
    summary: String,
    published: u64,
    image: Option<String>,
    body: Vec<Block>,
    full_text: bool,
    link: Option<String>,
}

fn read_article(r: &mut Reader) -> Article {
    Article {
        id: r.string(), source: r.string(), category: r.string(), title: r.string(), summary: r.string(),
        published: r.u64(), image: r.opt_string(),
        body: r.seq(|r| match r.i32() {
            4 => Block::List(r.seq(|r| r.string())),
            5 => Block::Pair(r.string(), r.string()),
            tag => Block::Text(tag, r.string()),
        }),
        full_text: r.bool(), link: r.opt_string(),
    }
}

fn write_article(w: &mut Writer, a: &Article) {
    w.string(&a.id);
    w.string(&a.source);
    w.string(&a.category);
    w.string(&a.title);
    w.string(&a.summary);
    w.u64(a.published);
    w.opt_string(a.image.as_deref());
    w.seq(a.body.iter(), |w, b| match b {
        Block::Text(tag, text) => { w.i32(*tag); w.string(text); }
        Block::List(items) => { w.i32(4); w.strings(items); }
        Block::Pair(a, b) => { w.i32(5); w.string(a); w.string(b); }
    });
    w.bool(a.full_text);
    w.opt_string(a.link.as_deref());
}

/// The downloaded feed: when it was made, its sources (id, name, language, region), its articles.
struct Stored {
    generated: u64,
    sources: Vec<[String; 4]>,
    articles: Vec<Article>,
}

fn load_feed(dir: &Path) -> Stored {
    match fs::read(dir.join("feed.bin")) {
        Ok(bytes) => {
            let mut r = Reader::new(bytes);
            Stored {
                generated: r.u64(),
                sources: r.seq(|r| [r.string(), r.string(), r.string(), r.string()]),
                articles: r.seq(read_article),
            }
        }
        Err(_) => Stored { generated: 0, sources: Vec::new(), articles: Vec::new() },
    }
}

fn load_saved(dir: &Path) -> Vec<Article> {
    fs::read(dir.join("saved.bin")).map(|b| Reader::new(b).seq(read_article)).unwrap_or_default()
}

fn read_ids(dir: &Path) -> Vec<String> {
    fs::read_to_string(dir.join("read.txt")).unwrap_or_default().lines().filter(|l| !l.is_empty()).map(String::from).collect()
}

fn io<T>(result: std::io::Result<T>) -> Res<T> {
    result.or_else(|e| err(crate::core::OTHER, e.to_string()))
}

fn offline<T>() -> Res<T> {
    err(NETWORK, "there is no connection to the news server")
}

async_export!(uniffi_zenlerio_ffi_fn_func_news_load_settings(dir: RustBuffer) {
    let dir = PathBuf::from(text(dir));
    let bytes = fs::read(dir.join("settings.bin")).unwrap_or_else(|_| encode_vec(|w| {
        write_settings(w, &Settings { disabled: vec![], languages: vec![], muted: vec![], data_saver: false, full_articles: false, custom: vec![] })
    }));
    Ok(Value::Buf(RustBuffer::from_vec(bytes)))
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_save_settings(dir: RustBuffer, settings: RustBuffer) {
    let dir = PathBuf::from(text(dir));
    let settings = read_settings(&mut reader(settings));
    io(fs::create_dir_all(&dir))?;
    io(fs::write(dir.join("settings.bin"), encode_vec(|w| write_settings(w, &settings))))?;
    Ok(Value::Void)
});

// The stored feed without the sources turned off, in the chosen languages, and without
// articles that hold a muted word.
async_export!(uniffi_zenlerio_ffi_fn_func_news_load(dir: RustBuffer, settings: RustBuffer) {
    let dir = PathBuf::from(text(dir));
    let settings = read_settings(&mut reader(settings));
    let feed = load_feed(&dir);
    let sources: Vec<&[String; 4]> = feed.sources.iter()
        .filter(|s| !settings.disabled.contains(&s[0]) && (settings.languages.is_empty() || settings.languages.contains(&s[2])))
        .collect();
    let kept: Vec<&Article> = feed.articles.iter().filter(|a| {
        let text = format!("{} {}", a.title, a.summary).to_lowercase();
        sources.iter().any(|s| s[0] == a.source) && !settings.muted.iter().any(|m| !m.is_empty() && text.contains(&m.to_lowercase()))
    }).collect();
    Ok(buf(|w| {
        w.u64(feed.generated);
        w.seq(sources.into_iter(), |w, s| for part in s.iter() { w.string(part); });
        w.seq(kept.into_iter(), write_article);
    }))
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_saved(dir: RustBuffer) {
    let saved = load_saved(Path::new(&text(dir)));
    Ok(buf(|w| w.seq(saved.iter(), write_article)))
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_article(dir: RustBuffer, id: RustBuffer) {
    let (dir, id) = (PathBuf::from(text(dir)), text(id));
    let found = load_feed(&dir).articles.into_iter().chain(load_saved(&dir)).find(|a| a.id == id);
    Ok(buf(|w| w.opt(found.as_ref(), write_article)))
});

// Saves an article of the feed, or forgets a saved one; true when it is saved now.
async_export!(uniffi_zenlerio_ffi_fn_func_news_toggle_saved(dir: RustBuffer, id: RustBuffer) {
    let (dir, id) = (PathBuf::from(text(dir)), text(id));
    let mut saved = load_saved(&dir);
    let now_saved = if saved.iter().any(|a| a.id == id) {
        saved.retain(|a| a.id != id);
        false
    } else {
        match load_feed(&dir).articles.into_iter().find(|a| a.id == id) {
            Some(article) => { saved.push(article); true }
            None => return err(crate::core::OTHER, format!("no article {id}")),
        }
    };
    io(fs::create_dir_all(&dir))?;
    io(fs::write(dir.join("saved.bin"), encode_vec(|w| w.seq(saved.iter(), write_article))))?;
    Ok(Value::bool(now_saved))
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_mark_read(dir: RustBuffer, id: RustBuffer) {
    let (dir, id) = (PathBuf::from(text(dir)), text(id));
    let mut ids = read_ids(&dir);
    if !ids.contains(&id) { ids.push(id); }
    io(fs::create_dir_all(&dir))?;
    io(fs::write(dir.join("read.txt"), ids.join("\n")))?;
    Ok(Value::Void)
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_read_ids(dir: RustBuffer) {
    let ids = read_ids(Path::new(&text(dir)));
    Ok(buf(|w| w.strings(&ids)))
});

// Deletes what was downloaded; the settings stay.
async_export!(uniffi_zenlerio_ffi_fn_func_news_clear(dir: RustBuffer) {
    let dir = PathBuf::from(text(dir));
    for file in ["feed.bin", "saved.bin", "read.txt"] {
        let _ = fs::remove_file(dir.join(file));
    }
    let _ = fs::remove_dir_all(dir.join("images"));
    Ok(Value::Void)
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_image_path(dir: RustBuffer, file: RustBuffer) {
    let (dir, file) = (PathBuf::from(text(dir)), text(file));
    let name = Path::new(&file).file_name().map(|n| n.to_owned());
    let path = name.map(|n| dir.join("images").join(n)).filter(|p| p.is_file());
    Ok(buf(|w| w.opt_string(path.as_ref().and_then(|p| p.to_str()))))
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_refresh(_dir: RustBuffer, _base: RustBuffer, _key: RustBuffer, _settings: RustBuffer) {
    offline()
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_fetch_image(_dir: RustBuffer, _base: RustBuffer, _key: RustBuffer, _file: RustBuffer) {
    offline()
});

async_export!(uniffi_zenlerio_ffi_fn_func_news_read_full(_dir: RustBuffer, _id: RustBuffer, _settings: RustBuffer) {
    offline()
});

/// A custom feed would have to be downloaded, so none can be added here.
#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_news_custom_feeds_available(_status: &mut RustCallStatus) -> i8 {
    0
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_news_add_custom_feed(_settings: RustBuffer, _url: RustBuffer, status: &mut RustCallStatus) -> RustBuffer {
    call(status, offline)
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_news_remove_custom_feed(settings: RustBuffer, url: RustBuffer, _status: &mut RustCallStatus) -> RustBuffer {
    let mut settings = read_settings(&mut reader(settings));
    let url = text(url);
    settings.custom.retain(|u| *u != url);
    encode(|w| write_settings(w, &settings))
}

// -- app updates ----------------------------------------------------------------------------------

async_export!(uniffi_zenlerio_ffi_fn_func_check_for_update(_code: u32, _sdk: u32, _lang: RustBuffer) {
    err(NETWORK, "there is no connection to the update server")
});

async_export!(uniffi_zenlerio_ffi_fn_func_check_for_windows_update(_code: u32, _lang: RustBuffer) {
    err(NETWORK, "there is no connection to the update server")
});

async_export!(uniffi_zenlerio_ffi_fn_func_download_app_update(_update: RustBuffer, _target: RustBuffer, listener: u64) {
    Listener { iface: Iface::Download, handle: listener }.free();
    err(NETWORK, "there is no connection to the update server")
});

// The file matches the update when its SHA-256 is the update's, and its size too when given.
async_export!(uniffi_zenlerio_ffi_fn_func_verify_app_update(update: RustBuffer, path: RustBuffer) {
    let mut r = reader(update);
    let (_code, _name, _published, _url, sha256, size) = (r.u32(), r.string(), r.opt_string(), r.string(), r.string(), r.opt(|r| r.u64()));
    let Ok(data) = fs::read(text(path)) else { return Ok(Value::bool(false)) };
    let digest: String = sha256_of(&data).iter().map(|b| format!("{b:02x}")).collect();
    Ok(Value::bool(digest.eq_ignore_ascii_case(sha256.trim()) && size.map(|s| s == data.len() as u64).unwrap_or(true)))
});

pub fn sha256_of(data: &[u8]) -> [u8; 32] {
    const K: [u32; 64] = [
        0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
        0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
        0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc, 0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
        0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
        0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
        0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
        0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
        0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208, 0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2,
    ];
    let mut h: [u32; 8] = [0x6a09e667, 0xbb67ae85, 0x3c6ef372, 0xa54ff53a, 0x510e527f, 0x9b05688c, 0x1f83d9ab, 0x5be0cd19];
    let mut message = data.to_vec();
    message.push(0x80);
    while message.len() % 64 != 56 {
        message.push(0);
    }
    message.extend_from_slice(&((data.len() as u64) * 8).to_be_bytes());
    for chunk in message.chunks(64) {
        let mut w = [0u32; 64];
        for i in 0..16 {
            w[i] = u32::from_be_bytes([chunk[4 * i], chunk[4 * i + 1], chunk[4 * i + 2], chunk[4 * i + 3]]);
        }
        for i in 16..64 {
            let s0 = w[i - 15].rotate_right(7) ^ w[i - 15].rotate_right(18) ^ (w[i - 15] >> 3);
            let s1 = w[i - 2].rotate_right(17) ^ w[i - 2].rotate_right(19) ^ (w[i - 2] >> 10);
            w[i] = w[i - 16].wrapping_add(s0).wrapping_add(w[i - 7]).wrapping_add(s1);
        }
        let mut v = h;
        for i in 0..64 {
            let s1 = v[4].rotate_right(6) ^ v[4].rotate_right(11) ^ v[4].rotate_right(25);
            let ch = (v[4] & v[5]) ^ (!v[4] & v[6]);
            let t1 = v[7].wrapping_add(s1).wrapping_add(ch).wrapping_add(K[i]).wrapping_add(w[i]);
            let s0 = v[0].rotate_right(2) ^ v[0].rotate_right(13) ^ v[0].rotate_right(22);
            let maj = (v[0] & v[1]) ^ (v[0] & v[2]) ^ (v[1] & v[2]);
            let t2 = s0.wrapping_add(maj);
            v = [t1.wrapping_add(t2), v[0], v[1], v[2], v[3].wrapping_add(t1), v[4], v[5], v[6]];
        }
        for i in 0..8 {
            h[i] = h[i].wrapping_add(v[i]);
        }
    }
    let mut out = [0u8; 32];
    for (i, word) in h.iter().enumerate() {
        out[4 * i..4 * i + 4].copy_from_slice(&word.to_be_bytes());
    }
    out
}
